/*
 * Mutable data holder for connection state exchanged with the service: whether connecting is
 * possible, server URLs, connection type, log level, machine key and client credentials.
 */
using Newtonsoft.Json;

using UiPath.Ipc;
using UiPath.Models;
using UiPath.Shared.Configuration;


namespace UiPath.Service.Api
{
    public class ConnectionInfo
    {
        public bool CanConnect { get; set; }
        public string MachineKey { get; set; }
        public string OrchestratorUrl { get; set; }
        public string ServiceUrl { get; set; }
        public ConnectionType ConnectionType { get; set; }
        public LogLevel LogLevel { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
