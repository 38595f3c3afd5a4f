/*
 * Runs an interactive connection flow: get the config service URL, sign in, list tenants, then
 * connect to Orchestrator for one of them. A bring-to-front event is also raised.
 */
using UiPath.Service.Api;

namespace UiPath.Studio.OnlineServices.Services;

public interface IInteractiveConnectService
{
    event EventHandler<EventArgs> BringToFront;

    Task<string> GetConfigServiceUrl();
    Task<UserInfo> SignIn(SignInParameters parameters);
    Task<IReadOnlyCollection<Tenant>> GetTenants();
    Task<bool> ConnectToOrchestrator(Tenant tenant);
    Task<bool> IsInteractiveConnectEnabled();
}
