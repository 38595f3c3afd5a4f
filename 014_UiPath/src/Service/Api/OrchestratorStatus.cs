/*
 * Connection states for an orchestrator; Offline is the zero default.
 */
namespace UiPath.Service.Api
{
#nullable enable
    public enum OrchestratorStatus
    {
        Offline,
        Connecting,
        Connected,
        ConnectionFailed
    }
}
