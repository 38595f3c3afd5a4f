/*
 * Proxy factories for Studio-facing service interfaces over Api.Communication, plus a GetRobotInfo
 * wrapper that turns a reported license error into an exception.
 */
using System.Threading.Tasks;

namespace UiPath.Service.Api
{
    public static class IStudioOperationsExtensions
    {
        public static async Task<RobotInfo> GetRobotInfo(this IStudioAgentOperations operations, StudioAgentMessage message, System.Threading.CancellationToken ct = default)
        {
            var result = await operations.GetRobotInfoCore(message, ct);
            // A non-null LicenseException is thrown as a RemoteException, so callers never receive
            // a RobotInfo that carries one.
            if (result.LicenseException is {} lex)
            {
                throw new UiPath.Ipc.RemoteException(lex);
            }

            return result;
        }
    }

    public static class StudioOperationsProxyFactory
    {
        public static IStudioOperations Create(IStudioEvents events = null)
        {
            // A null events argument is replaced by a shared no-op handler, so the proxy always
            // has a callback object.
            return Api.Communication.GivenCallback(events ?? EmptyStudioEvents.Instance).CreateUserServiceProxy<IStudioOperations>();
        }

        private class EmptyStudioEvents : IStudioEvents
        {
            public static readonly EmptyStudioEvents Instance = new EmptyStudioEvents();

            public Task OnRobotInfoChanged(RobotInfoChangedArgs args)
            {
                return Task.CompletedTask;
            }
        }
    }

    public static class StudioAgentOperationsProxyFactory
    {
        public static IStudioAgentOperations Create()
        {
            // Returns the full IStudioOperations proxy, with no-op events, typed as
            // IStudioAgentOperations.
            return StudioOperationsProxyFactory.Create(null);
        }
    }
}
