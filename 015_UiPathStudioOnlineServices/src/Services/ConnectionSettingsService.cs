/*
 * Builds and caches the connection settings for online services: whether an Orchestrator URL is
 * set, who the user is, the tenant and the cloud details. EnforceSettings is the one path that
 * fills the cache, and a semaphore serializes it; the public getters either read the cache or
 * force a rebuild. User-operation notifications force a rebuild, and ConnectionChanged is raised
 * only when the result differs from the previous settings. A rebuild runs these steps in order:
 * robot check, URL lookup, user details, tenant name, token claims, then cloud info. Failures
 * other than cancellation are stored in the published settings instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UiPath.RestAPI;
using UiPath.Service.Api;
using UiPath.Shared;
using UiPath.Shared.Events;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services.Interfaces;
using ICloudInfoService = UiPath.Studio.OnlineServices.Services.Interfaces.ICloudInfoService;

namespace UiPath.Studio.OnlineServices.Services
{
    public sealed class ConnectionSettingsService : IConnectionSettingsService
    {
        /// <summary>
        /// JSON property names read from the current-user response object.
        /// </summary>
        private const string UserName = "UserName";
        private const string UserEmail = "EmailAddress";
        private const string UserFirstName = "FirstName";
        private const string UserLastName = "LastName";
        private const string TenantDisplayName = "TenantDisplayName";

        /// <summary>
        /// The last published settings, which stay null until a rebuild completes. They are
        /// replaced whole and never edited in place, so readers never see a rebuild half done.
        /// </summary>
        private OnlineServicesConnectionSettings _settings;

        private readonly ISettingsOperations _settingsProxy;
        private readonly IUserInfoJWTHandler _userInfoJWTHandler;
        private readonly IRestApi _restApi;
        private readonly IStudioOperations _studioOperations;
        private readonly IUserOperationsService _userOps;
        private readonly ICloudInfoService _cloudInfoService;

        /// <summary>
        /// Allows one rebuild at a time. Concurrent callers wait, then see the cache that the
        /// earlier call filled.
        /// </summary>
        private readonly SemaphoreSlim _setSettingsSemaphore = new(1, 1);

        public ConnectionSettingsService(ISettingsOperations settingsProxy,
            IUserInfoJWTHandler userInfoJWTHandler,
            IRestApi restApi,
            IStudioOperations studioOperations,
            IUserOperationsService userOps,
            ICloudInfoService cloudInfoService)
        {
            _userOps = userOps;
            _restApi = restApi;
            _settingsProxy = settingsProxy;
            _studioOperations = studioOperations;
            _userInfoJWTHandler = userInfoJWTHandler;
            _cloudInfoService = cloudInfoService;

            // The handler stays attached for the object's whole lifetime; only ChangeTenantAsync
            // detaches it, and only for the duration of the switch.
            _userOps.UserOperationsReceived += OnUserOperationsReceived;
        }

        /// <summary>
        /// Set during each rebuild, before the settings that carry it are published.
        /// </summary>
        public ConnectionStatus Status { get; private set; }

        public event EventHandler<ConnectionStatusEventArgs> ConnectionChanged;

        /// <summary>
        /// Returns the cached settings when present and builds them on the first call.
        /// </summary>
        public async Task<IOnlineServicesConnectionSettings> GetCurrentSettings(CancellationToken cancellationToken = default) => await EnforceSettings(cancellationToken: cancellationToken);

        public async Task<string> GetTenantId(CancellationToken cancellationToken = default)
        {
            await EnforceSettings(cancellationToken: cancellationToken);
            // Read after the semaphore is released. It is null when no rebuild has yet reached the
            // cloud-info step.
            return _settings?.TenantId;
        }

        /// <summary>
        /// Always rebuilds, waiting behind any rebuild already running.
        /// </summary>
        public async Task<IOnlineServicesConnectionSettings> GetFreshSettings(CancellationToken cancellationToken = default) => await EnforceSettings(refresh: true, cancellationToken);

        public async Task<bool> ChangeTenantAsync(Tenant newTenant)
        {
            try
            {
                // Detached so that notifications raised while connecting do not each start their
                // own rebuild.
                _userOps.UserOperationsReceived -= OnUserOperationsReceived;
                return await _userOps.ConnectToOrchestrator(newTenant);
            }
            finally
            {
                // Reattached in finally, so it comes back even when connecting throws. One rebuild
                // is then run by hand if a user is known, standing in for the notifications that
                // were skipped.
                _userOps.UserOperationsReceived += OnUserOperationsReceived;
                if (_userOps.UserInfoWrapper?.User is not null)
                    OnUserOperationsReceived(this, new UserOperationsEventArgs(_userOps.UserInfoWrapper));
            }
        }

        /// <summary>
        /// This is an async void handler, so nothing awaits it: every exception has to be caught
        /// here.
        /// </summary>
        private async void OnUserOperationsReceived(object sender, UserOperationsEventArgs e)
        {
            try
            {
                var oldSettings = _settings;
                // Caps the forced rebuild at 60 seconds. On timeout the previous settings stay in
                // place.
                using var cancellationTokenSource = new CancellationTokenSource(60000);
                try
                {
                    await EnforceSettings(refresh: true, cancellationTokenSource.Token);
                }
                catch (Exception ex)
                {
                    ex.Trace();
                }

                // After a cancelled rebuild _settings is the same reference, so no event is
                // raised. A completed rebuild publishes a new object, and the event fires when
                // Equals treats it as different.
                if (Equals(_settings, oldSettings)) return;

                // IsSignedIn comes from the notification's user state, not from the rebuilt
                // settings.
                ConnectionStatusEventArgs connectionEventArg = new ConnectionStatusEventArgs(Status, _settings)
                {
                    IsSignedIn = e.UserInfoWrapper?.State == UserInfoState.Signedin
                };
                ConnectionChanged?.SafeInvoke(this, connectionEventArg);
            }
            catch (Exception ex)
            {
                ex.Trace(nameof(OnUserOperationsReceived));
            }
        }

        private async Task<IOnlineServicesConnectionSettings> EnforceSettings(bool refresh = false, CancellationToken cancellationToken = default)
        {
            // The wait sits outside the try, so a cancelled wait throws to the caller without
            // releasing a slot it never took.
            await _setSettingsSemaphore.WaitAsync(cancellationToken);
            try
            {
                // Fast path for GetCurrentSettings and GetTenantId; GetFreshSettings and
                // notifications pass refresh as true.
                if (!refresh && _settings != null)
                {
                    return _settings;
                }

                // Filled in a local variable and published only once every step has finished.
                var settings = new OnlineServicesConnectionSettings();
                // A cancellation in here leaves _settings unchanged, although Status may already
                // have been moved to Orchestrator or NoOrchestrator.
                try
                {
                    await EnsureRobotConnectedToOrchestrator();

                    var orchUrl = await _settingsProxy.GetOrchestratorUrl();
                    cancellationToken.ThrowIfCancellationRequested();

                    // A null or empty URL gives NoOrchestrator, and no user or cloud lookups are
                    // made.
                    if (!string.IsNullOrEmpty(orchUrl))
                    {
                        Status = ConnectionStatus.Orchestrator;
                        settings.UpdateUrls(orchUrl, _userOps);

                        await UpdateConnectionSettings(settings, cancellationToken);
                    }
                    else
                    {
                        Status = ConnectionStatus.NoOrchestrator;
                    }

                    settings.Status = Status;
                    _settings = settings;
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    // Any other failure replaces the cache with settings that hold only the status
                    // and the exception. An IOException maps to NotAvailable; every other
                    // exception maps to UnknownError.
                    ex.Trace();

                    // Assume connection is not available (e.g. Contracts needed for Robot connection to Orch weren't updated)
                    Status = ex is IOException ? ConnectionStatus.NotAvailable : ConnectionStatus.UnknownError;

                    _settings = new OnlineServicesConnectionSettings
                    {
                        Status = Status,
                        Error = ex
                    };
                }
            }
            finally
            {
                _setSettingsSemaphore.Release();
            }

            // Null only when no rebuild has completed yet, for example when the first one was
            // cancelled. Callers then get an empty object that carries the current Status.
            return _settings ?? new OnlineServicesConnectionSettings { Status = Status };
        }

        private async Task UpdateConnectionSettings(OnlineServicesConnectionSettings settings, CancellationToken cancellationToken = default)
        {
            // Decides below whether user details come from the signed-in user or from a REST call.
            settings.HasLoggedInUser = _userOps.HasLoggedInUser();

            await UpdateUserInformation(settings);
            // UpdateUserInformation may already have filled Tenant from the REST response; if so,
            // EnsureTenantName makes no second request.
            await EnsureTenantName(settings);

            cancellationToken.ThrowIfCancellationRequested();

            (settings.CloudUserId, settings.OrganizationId) = await GetUserInfo(cancellationToken);

            // Receives the settings filled so far, including the user and organization ids.
            var cloudInfo = await _cloudInfoService.GetCloudInfoAsync(settings);
            settings.Organization = cloudInfo.OrganizationName;
            settings.OrganizationLogicalName = cloudInfo.OrganizationLogicalName;
            settings.ApiVersion = cloudInfo.ApiVersion;
            settings.IsCloud = cloudInfo.IsCloud;
            settings.IsServiceFabric = cloudInfo.IsServiceFabric;
            settings.TenantId = cloudInfo.TenantId;
            settings.InstallationId = cloudInfo.InstallationId;
            settings.TelemetryClusterId = cloudInfo.TelemetryClusterId;
        }

        private async Task<bool> EnsureRobotConnectedToOrchestrator()
        {
            var robotInfo = await _studioOperations.GetRobotInfo(new StudioAgentMessage());
            // Yields true only for an online robot that reports a robot type.
            return !robotInfo.Offline && robotInfo.RobotType != null;
        }

        // Get user info from assistant AccessToken - set only if user is already logged in
        private async Task UpdateUserInformation(OnlineServicesConnectionSettings settings)
        {
            if (settings.HasLoggedInUser)
            {
                settings.UserEmailAddress = _userOps.UserInfoWrapper?.User?.EmailAddress;
                settings.UserName = _userOps.UserInfoWrapper?.User?.UserName;
                settings.UserFirstName = _userOps.UserInfoWrapper?.User?.FirstName;
                settings.UserLastName = _userOps.UserInfoWrapper?.User?.LastName;
            }
            else
            {
                // similar to assistant settings we get user info together with currentUserUrl from Orchestrator ConnectionSettings
                try
                {
                    // The same request EnsureTenantName makes; here it also supplies the tenant
                    // display name.
                    var currentUser = await GetCurrentUser(settings);
                    settings.UserEmailAddress = currentUser.Value<string>(UserEmail);
                    settings.UserName = currentUser.Value<string>(UserName);
                    settings.UserFirstName = currentUser.Value<string>(UserFirstName);
                    settings.UserLastName = currentUser.Value<string>(UserLastName);
                    settings.Tenant = currentUser.Value<string>(TenantDisplayName);
                }
                catch (Exception ex)
                {
                    // Only the email and user name are cleared; the first and last names keep any
                    // value already assigned.
                    settings.UserEmailAddress = null;
                    settings.UserName = null;
                    ex.Trace();
                }
            }
        }

        private async Task EnsureTenantName(OnlineServicesConnectionSettings settings)
        {
            // Tenant is already known, so the request is skipped.
            if (!string.IsNullOrWhiteSpace(settings.Tenant))
            {
                return;
            }

            try
            {
                var currentUser = await GetCurrentUser(settings);
                settings.Tenant = currentUser.Value<string>(TenantDisplayName);
            }
            catch(Exception ex)
            {
                ex.Trace();

                // When HasData is false, the tenant stays unset.
                if (!settings.HasData)
                {
                    return;
                }

                // Falls back to the last path segment of the server URL: "host/org/TenantA/" is
                // trimmed to "host/org/TenantA", which yields "TenantA".
                settings.Tenant = settings.ServerUrl.TrimEnd('/').Split('/').Last();
            }
        }

        private async Task<JObject> GetCurrentUser(OnlineServicesConnectionSettings settings)
        {
            var response = await _restApi.ExecuteGetRequestAsync(settings, settings.OnlineServicesUrls.CurrentUserUrl);

            // Callers read fields with Value<string>, which gives null for a missing key; any
            // exception thrown here is caught by the callers.
            return JsonConvert.DeserializeObject<JObject>(response.Content);
        }

        private async Task<UserInfoJWTPayload> GetUserInfo(CancellationToken cancellationToken = default)
        {
            try
            {
                // The token is requested without forcing a refresh, and its claims supply the user
                // and organization ids.
                var accessToken = await _userOps.GetAccessToken(forceRefresh: false, cancellationToken);
                return await _userInfoJWTHandler.GetUserInfo(accessToken);
            }
            catch(Exception ex)
            {
                ex.Trace();
            }

            // Any failure yields null ids instead of an exception, so the rebuild goes on.
            return new UserInfoJWTPayload(UserId: null, OrganizationId: null);
        }
    }
}
