/*
 * Declares asynchronous user operations: subscribing, signing in and out, resolving resource URLs,
 * getting access tokens, reading and setting proxy credentials, and reading Orchestrator auth
 * info.
 */
using System.Threading.Tasks;
using System.Threading;
using UiPath.Ipc;
using UiPath.Proxy;

namespace UiPath.Service.Api
{
    public interface IUserOperations
    {
        /// <summary>
        /// The Message parameters default to null, so callers may call these methods without
        /// passing one.
        /// </summary>
        Task Subscribe(Message message = null);
        Task<bool> SignInCore(Message message = null);
        Task<bool> SignOut(Message message = null);
        Task<bool> DisconnectAndSignOut(DisconnectFromServerParameters disconnectParams);
        Task<string> GetResourceUrl(GetResourceUrlArgs args, CancellationToken ct = default);
        Task<string> GetAccessToken(GetAccessTokenArgs args, CancellationToken ct = default);
        Task<UserProxySettings> GetProxyBasicAuthenticationInfo();
        Task<bool> SetProxyBasicAuthenticationInfo(UserProxySettings parameters);
        Task<OrchestratorAuthInfo> GetOrchestratorAuthInfo(CancellationToken ct = default);
    }
}
