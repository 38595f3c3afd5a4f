/*
 * Adds user session handling on top of the interactive connection flow and access-token supply. It
 * covers initialization, sign-in and sign-out, auto sign-in lookup, resource URL lookup and
 * permission checks. DisconnectAndSignOut takes a choice of how running jobs are handled, and an
 * event reports received user operations.
 */
using UiPath.RestAPI;
using UiPath.Service.Api;
using UiPath.Studio.OnlineServices.Models;
using Tenant = UiPath.Service.Api.Tenant;

namespace UiPath.Studio.OnlineServices.Services;

public interface IUserOperationsService : IInteractiveConnectService, IAccessTokenProvider
{
    event EventHandler<UserOperationsEventArgs> UserOperationsReceived;

    UserInfoWrapper UserInfoWrapper { get; }
    bool IsUserSignedIn { get; }

    Task Initialize();

    Task SignIn();

    Task<bool> GetAutoSignIn();

    Task SignOut();

    Task DisconnectAndSignOut(RunningJobHandling runningJobHandling);

    bool HasLoggedInUser();

    Task<string> GetResourceUrl(GetResourceUrlArgs args, CancellationToken ct = default);

    Task<bool> HasPermissionAsync(string permission);
}
