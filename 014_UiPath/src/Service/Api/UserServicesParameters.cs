/*
 * Request messages for user-service calls, each holding its arguments as read-only properties set
 * in the constructor.
 */
using UiPath.Ipc;
using UiPath.Models;


namespace UiPath.Service.Api
{
    /// <summary>
    /// Generic wrapper for calls that only pass one value.
    /// </summary>
    public class SetValueParameters<T> : Message
    {
        public T Value { get; }

        public SetValueParameters(T value) => Value = value;
    }

    public class ConnectToServerParameters : Message
    {
        public string OrchestratorUrl { get; }
        public string MachineKey { get; }

        public ConnectToServerParameters(string orchestratorUrl, string machineKey)
        {
            OrchestratorUrl = orchestratorUrl;
            MachineKey = machineKey;
        }
    }

    public class ConnectWithClientCredentialsParameters : Message
    {
        public string OrchestratorUrl { get; }
        public string ClientId { get; }
        public string ClientSecret { get; }

        public ConnectWithClientCredentialsParameters(string orchestratorUrl, string clientId, string clientSecret)
        {
            OrchestratorUrl = orchestratorUrl;
            ClientId = clientId;
            ClientSecret = clientSecret;
        }
    }

    /// <summary>
    /// Carries how running jobs are handled during disconnect.
    /// </summary>
    public sealed class DisconnectFromServerParameters : Message
    {
        public RunningJobHandling RunningJobHandling { get; }

        public DisconnectFromServerParameters(RunningJobHandling runningJobHandling)
        {
            RunningJobHandling = runningJobHandling;
            // An infinite timeout means this call is never cut off by the default request timeout,
            // however long the disconnect takes.
            RequestTimeout = System.Threading.Timeout.InfiniteTimeSpan;
        }
    }
}
