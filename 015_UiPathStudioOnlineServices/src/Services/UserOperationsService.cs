/*
 * Bridges Studio to a user-operations proxy and an interactive-connect flow, both created with
 * this object as their callback. UserInfoChanged stores new signed-in state and raises
 * UserOperationsReceived only on a real change, and BringClientToFront raises BringToFront. Most
 * other methods forward to one of the two proxies. Permissions are fetched over REST once and
 * cached in a lazy task, rebuilt when connection settings change or a lookup fails.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using UiPath.CodedWorkflows;
using UiPath.Ipc;
using UiPath.RestAPI;
using UiPath.Service.Api;
using UiPath.Shared;
using UiPath.Shared.Events;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.Shared.Services;
using Tenant = UiPath.Service.Api.Tenant;
using UserInfo = UiPath.Service.Api.UserInfo;

namespace UiPath.Studio.OnlineServices.Services
{
    [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "Services are disposed by the IoC")]
    public sealed class UserOperationsService : IUserOperationsCallback, ISignInCallback, IUserOperationsService, IInteractiveConnectService, IAccessTokenProvider
    {
        private readonly IInteractiveConnectFlow _apiInteractiveConnectService;
        private readonly IUserOperations _apiUserOperationsService;
        private readonly Func<IRestApi> _restApiFactory;
        private readonly Func<IConnectionSettingsService> _connectionSettingsServiceFactory;
        /// <summary>
        /// Holds one shared permissions fetch; replacing the Lazy is how the cache is invalidated,
        /// and a faulted task stays cached until HasPermissionAsync replaces it.
        /// </summary>
        private Lazy<Task<string[]>> _permissions;
        /// <summary>
        /// Settings seen at the last cache check; starts null and is compared by reference.
        /// </summary>
        private IOnlineServicesConnectionSettings _connectionSettingsSnapshot;

        public UserOperationsService(Func<IRestApi> restApiFactory, Func<IConnectionSettingsService> connectionSettingsServiceFactory)
        {
            // Both proxies get this instance, so calls coming back from them land on this object's
            // callback members.
            _apiUserOperationsService = UserOperationsProxyFactory.Create(this);
            _apiInteractiveConnectService = InteractiveConnectFlowFactory.Create(this);
            _restApiFactory = restApiFactory;
            _connectionSettingsServiceFactory = connectionSettingsServiceFactory;
            // Seeds _permissions so HasPermissionAsync never meets a null Lazy.
            InvalidatePermissionsCache();
        }

        public event EventHandler<UserOperationsEventArgs> UserOperationsReceived;
        public event EventHandler<EventArgs>? BringToFront;

        public UserInfoWrapper UserInfoWrapper { get; private set; }

        public bool IsUserSignedIn => UserInfoWrapper is { State: UserInfoState.Signedin };

        /// <summary>
        /// Duplicate notifications are filtered out before the stored info changes or the event
        /// fires.
        /// </summary>
        public async Task UserInfoChanged(UserInfoWrapper info)
        {
            if (!HasUserInfoChanged(info))
                return;

            UserInfoWrapper = info;
            UserOperationsReceived.SafeInvoke(this, new UserOperationsEventArgs(info));
        }

        /// <summary>
        /// Example: same state and equal users gives false; same state with different users gives
        /// true; null to non-null gives true; null to null gives false.
        /// </summary>
        private bool HasUserInfoChanged(UserInfoWrapper newInfo)
        {
            // something has changed if:
            // - one of the Signed in states changed (from not signed in to signed in or the opposite)
            // - different users
            if (UserInfoWrapper == null)
                return newInfo != null;
            if (newInfo == null)
                return true;
            if (UserInfoWrapper.State == newInfo.State)
            {
                return !UserInfoWrapper.User.Equals(newInfo.User);
            }

            return true;
        }

        /// <summary>
        /// Raises BringToFront on the caller's thread; the returned task is already complete.
        /// </summary>
        public async Task BringClientToFront() => BringToFront?.Invoke(this, EventArgs.Empty);

        public Task Initialize()
        {
            return _apiUserOperationsService.Subscribe();
        }

        public Task SignIn()
        {
            return _apiUserOperationsService.SignIn();
        }

        public Task<bool> GetAutoSignIn()
        {
            return _apiInteractiveConnectService.GetAutoSignIn();
        }

        public async Task SignOut()
        {
            await _apiUserOperationsService.SignOut();
        }

        public Task DisconnectAndSignOut(RunningJobHandling runningJobHandling)
            => _apiUserOperationsService.DisconnectAndSignOut(new(runningJobHandling));

        public Task<string> GetResourceUrl(GetResourceUrlArgs args, CancellationToken ct = default)
            => _apiUserOperationsService.GetResourceUrl(args, ct);

        public bool HasLoggedInUser()
        {
            return UserInfoWrapper?.State.Equals(UserInfoState.Signedin) ?? false;
        }

        [SuppressMessage("Reliability", "CA1031:Do not catch general exception types", Justification = "Can't be null")]
        public async Task<bool> HasPermissionAsync(string permission)
        {
            try
            {
                await InvalidatePermissionsCacheIfRequired();
                // Lookup uses exact, case-sensitive string equality against the fetched array.
                return (await _permissions.Value).Contains(permission);
            }
            catch (Exception ex)
            {
                ex.Trace(nameof(HasPermissionAsync));
                // Resetting the Lazy makes the next call refetch instead of rethrowing the cached
                // fault; this call answers false.
                InvalidatePermissionsCache();
                return false;
            }
        }

        /// <summary>
        /// Issues a GET on the current-user permissions URL and reads the Permissions array, e.g.
        /// {"Permissions":["A","B"]} gives ["A","B"]; failures surface to the caller, which
        /// HasPermissionAsync catches.
        /// </summary>
        public async Task<string[]> GetUserPermissionsAsync()
        {
            var connectionSettings = await _connectionSettingsServiceFactory().GetCurrentSettings();
            var apiUrl = connectionSettings.OnlineServicesUrls.CurrentUserPermissionsUrl;
            var restApi = _restApiFactory();
            var responseMessage = await restApi.ExecuteGetRequestAsync(connectionSettings, apiUrl);
            var json = JsonConvert.DeserializeObject<JObject>(responseMessage.Content);
            return json["Permissions"].Values<string>().ToArray();
        }

        public async Task<string> GetConfigServiceUrl()
        {
            try
            {
                return await _apiInteractiveConnectService.GetDefaultServiceUrl();
            }
            catch (Exception ex)
            {
                // Failures are traced and reported as an empty string, so callers must treat empty
                // as no URL.
                ex.Trace();
                return string.Empty;
            }
        }

        // do not check for permission to show options in UI even if hidden, based on business requirements
        public Task<UserInfo> SignIn(SignInParameters parameters) => _apiInteractiveConnectService.SignInYieldForeground(parameters);

        public Task<IReadOnlyCollection<Tenant>> GetTenants() => _apiInteractiveConnectService.GetTenants();

        public Task<bool> ConnectToOrchestrator(Tenant tenant)
        {
            return _apiInteractiveConnectService.ConnectToOrchestrator(tenant);
        }

        public Task<bool> IsInteractiveConnectEnabled() => _apiInteractiveConnectService.IsEnabled();

        /// <summary>
        /// Builds the token request from the refresh flag and scope and lets the user-operations
        /// proxy answer it.
        /// </summary>
        public Task<string> GetAccessToken(bool shouldRefresh, string scope, CancellationToken cancellationToken = default)
        {
            var args = new GetAccessTokenArgs { Refresh = shouldRefresh, Scope = scope };
            return _apiUserOperationsService.GetAccessToken(args, cancellationToken);
        }

        private void InvalidatePermissionsCache()
        {
            // A new Lazy defers the fetch until the next permission check; the previous task is no
            // longer referenced here.
            _permissions = new Lazy<Task<string[]>>(() => GetUserPermissionsAsync());
        }

        private async Task InvalidatePermissionsCacheIfRequired()
        {
            // Trace: the first check starts a fetch without reading settings; the second finds the
            // snapshot null, records current settings and fetches again; later checks refetch only
            // when GetCurrentSettings returns a different instance.
            if (!_permissions.IsValueCreated)
            {
                return;
            }

            var connectionSettingsService = _connectionSettingsServiceFactory.Invoke();
            var currentSettings = await connectionSettingsService.GetCurrentSettings();
            if (currentSettings != _connectionSettingsSnapshot)
            {
                _connectionSettingsSnapshot = currentSettings;
                InvalidatePermissionsCache();
            }
        }
    }
}
