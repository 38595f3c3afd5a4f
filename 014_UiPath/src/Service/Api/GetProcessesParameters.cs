/*
 * Process list request whose ForceRefresh flag is fixed when the request is constructed.
 */
using UiPath.Ipc;

namespace UiPath.Service.Api;

public sealed class GetProcessesParameters : ClientProcessMessage
{
    public bool ForceRefresh { get; }
    public GetProcessesParameters(bool forceRefresh)
    {
        ForceRefresh = forceRefresh;
    }
}
