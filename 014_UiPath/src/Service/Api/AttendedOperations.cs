/*
 * Remote-control notification payload: options carrying a tunnel URI and a view-only flag, plus a
 * command that Json.NET writes as its enum name.
 */
using Newtonsoft.Json;

using Newtonsoft.Json.Converters;

namespace UiPath.Service.Api
{
    public sealed class RemoteControlOptions
    {
        public string TunnelUri { get; set; }
        public bool ViewOnly { get; set; }
    }

    public class RemoteControlNotificationData
    {
        public RemoteControlOptions Options { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public RemoteControlCommand Command { get; set; }
    }
}
