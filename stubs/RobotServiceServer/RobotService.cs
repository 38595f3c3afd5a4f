// Stand-in for the robot's user service as the proxies of part 014 reach it: the robot's settings
// (ISettingsOperations), the user's sign-in (IUserOperations) and the robot's state for Studio
// (IStudioOperations: offline until connected, never licensed), served on the current user's
// robot pipe with the robot's own server helper (Communication.CreateIpcServer). It holds the
// user host's instance mutex, so clients find the service running and start no program. The
// orchestration server it connects to and the cloud resources and tokens it hands out are set by
// the caller (Connect, SignInAs); sign-in events go to the subscribed clients' callbacks.
using System.Collections.Concurrent;
using UiPath.Ipc;
using UiPath.Models;
using UiPath.Service.Api;

namespace RobotServiceServer;

public sealed class RobotService : ISettingsOperations, IUserOperations, IStudioOperations, IAsyncDisposable
{
    private readonly SingleAppInstance _instance = new(RobotDeployment.RobotUserHostInstanceName);
    private readonly ConcurrentDictionary<IClient, bool> _subscribers = new();
    private IpcServer _server;
    private string _orchestratorUrl;
    private string _machineKey;
    private LogLevel _logLevel = LogLevel.Information;
    private UserInfo? _user;
    private Func<string, string> _tokens;
    private Func<string, string> _resourceUrls;

    public void Start()
    {
        _instance.Acquire();
        _server = Communication.UserServicesPipe().CreateIpcServer(server => server.Endpoints = new ContractCollection
        {
            { typeof(ISettingsOperations), this },
            { typeof(IUserOperations), this },
            { typeof(IStudioOperations), this },
        });
        _server.Start();
    }

    public async ValueTask DisposeAsync()
    {
        if (_server != null)
            await _server.DisposeAsync();
        _instance.Release();
    }

    /// <summary>The user signs in: tokens and resource URLs by scope are what the cloud hands out for this user.</summary>
    public void SignInAs(UserInfo user, Func<string, string> tokens, Func<string, string> resourceUrls) =>
        (_user, _tokens, _resourceUrls) = (user, tokens, resourceUrls);

    // Settings
    public Task<string> GetOrchestratorUrl() => Task.FromResult(_orchestratorUrl);
    public Task<string> GetServiceUrl() => Task.FromResult(_orchestratorUrl);
    public Task<LogLevel> GetLogLevel() => Task.FromResult(_logLevel);
    public Task<string> GetMachineKey(Message message = null) => Task.FromResult(_machineKey);

    public Task<bool> SetLogLevel(SetValueParameters<LogLevel> parameters)
    {
        _logLevel = parameters.Value;
        return Task.FromResult(true);
    }

    public Task<bool> IsCurrentUserAllowedToConnect(Message message = null) => Task.FromResult(true);

    /// <summary>
    /// This stub only checks that the URL is absolute and that a machine key is given, then stores
    /// both; it reaches no orchestration server, so an unreachable URL still connects, while the
    /// robot service registers the machine with the server.
    /// </summary>
    public Task<bool> ConnectToServer(ConnectToServerParameters parameters, CancellationToken ct = default)
    {
        if (!Uri.TryCreate(parameters.OrchestratorUrl, UriKind.Absolute, out _) || string.IsNullOrEmpty(parameters.MachineKey))
            return Task.FromResult(false);
        (_orchestratorUrl, _machineKey) = (parameters.OrchestratorUrl, parameters.MachineKey);
        return Task.FromResult(true);
    }

    public Task<bool> DisconnectFromServer(DisconnectFromServerParameters parameters, CancellationToken ct = default)
    {
        var wasConnected = _orchestratorUrl != null;
        (_orchestratorUrl, _machineKey) = (null, null);
        return Task.FromResult(wasConnected);
    }

    public Task<bool> ConnectWithClientCredentials(ConnectWithClientCredentialsParameters parameters, CancellationToken ct = default) =>
        throw new NotSupportedException("client credentials are not part of this stand-in");

    public Task<ConnectionInfo> GetConnectionInfo(Message message = null) => throw new NotSupportedException("not part of this stand-in");
    /// <summary>
    /// These two return true without flushing anything, while the robot service writes out its
    /// pending logs and telemetry.
    /// </summary>
    public Task<bool> FlushLogs(Message message = null, CancellationToken ct = default) => Task.FromResult(true);
    public Task<bool> FlushTelemetry(Message message = null) => Task.FromResult(true);

    // User operations
    public Task Subscribe(Message message = null)
    {
        _subscribers[message.Client] = true;
        return message.Client.GetCallback<IUserOperationsCallback>().UserInfoChanged(CurrentUser());
    }

    public async Task<bool> SignInCore(Message message = null)
    {
        if (_user == null)
            return false;
        await Notify();
        return true;
    }

    public async Task<bool> SignOut(Message message = null)
    {
        var wasSignedIn = _user != null;
        _user = null;
        await Notify();
        return wasSignedIn;
    }

    public async Task<bool> DisconnectAndSignOut(DisconnectFromServerParameters disconnectParams)
    {
        await DisconnectFromServer(disconnectParams);
        return await SignOut();
    }

    public Task<string> GetResourceUrl(GetResourceUrlArgs args, CancellationToken ct = default) =>
        Task.FromResult(_user == null ? null : _resourceUrls(args.Scope));

    public Task<string> GetAccessToken(GetAccessTokenArgs args, CancellationToken ct = default) =>
        _user == null ? throw new InvalidOperationException("no user is signed in") : Task.FromResult(_tokens(args.Scope));

    public Task<UiPath.Proxy.UserProxySettings> GetProxyBasicAuthenticationInfo() => throw new NotSupportedException("not part of this stand-in");
    public Task<bool> SetProxyBasicAuthenticationInfo(UiPath.Proxy.UserProxySettings parameters) => throw new NotSupportedException("not part of this stand-in");
    public Task<OrchestratorAuthInfo> GetOrchestratorAuthInfo(CancellationToken ct = default) => throw new NotSupportedException("not part of this stand-in");

    // Studio operations: the robot as Studio sees it. Offline until connected to a server; this robot
    // holds no licence, so its info then carries the licence error that GetRobotInfo raises.
    public Task<RobotInfo> GetRobotInfoCore(StudioAgentMessage message, CancellationToken ct = default) =>
        Task.FromResult(_orchestratorUrl == null ? new RobotInfo { Offline = true } : new RobotInfo
        {
            RobotType = RobotType.Development,
            LicenseException = new Error("this robot holds no licence", null, typeof(UnauthorizedAccessException).FullName, null)
        });

    public Task<string> GetRobotVersion() => Task.FromResult(typeof(RobotService).Assembly.GetName().Version!.ToString());
    public Task<string> GetResourceUrl(GetResourceUrlStudioArgs args, CancellationToken ct = default) => GetResourceUrl(new GetResourceUrlArgs(args.Scope), ct);
    public Task<string> GetAccessToken(GetAccessTokenStudioArgs args, CancellationToken ct = default) => GetAccessToken(new GetAccessTokenArgs { Scope = args.Scope }, ct);
    /// <summary>
    /// From here on, job runs, feeds, SignalR settings, command-line processes, the attended
    /// service and the NuGet cache all throw NotSupportedException, while the robot service carries
    /// them out.
    /// </summary>
    public Task<RunJobResult> RunJob(RunJobArgs args) => throw new NotSupportedException("jobs are not part of this stand-in");
    public Task StopJob(Guid jobId) => throw new NotSupportedException("jobs are not part of this stand-in");
    public Task RemovePersistenceFile(Guid persistenceId) => throw new NotSupportedException("jobs are not part of this stand-in");
    public Task<IReadOnlyCollection<NuGetFeed>> GetFeeds(StudioAgentMessage args) => throw new NotSupportedException("not part of this stand-in");
    public Task<SignalRConnectionSettings> GetSignalRConnectionSettings(StudioAgentMessage args, CancellationToken ct = default) => throw new NotSupportedException("not part of this stand-in");
    public Task<PublishedProcess> GetProcessForCommandLine(GetProcessForCommandLineArgs args) => throw new NotSupportedException("not part of this stand-in");
    public Task<bool> InstallProcessFromCommandLine(InstallProcessFromCommandLineArgs args) => throw new NotSupportedException("not part of this stand-in");
    public Task<bool> ConnectToAttendedService() => throw new NotSupportedException("not part of this stand-in");
    public Task<CleanNuGetCacheResult> CleanNuGetCache(int period, bool allowUnsafe = false, CancellationToken ct = default, Message message = null) => throw new NotSupportedException("not part of this stand-in");

    private UserInfoWrapper CurrentUser() => _user is { } user ? new UserInfoWrapper(UserInfoState.Signedin, user) : new UserInfoWrapper(UserInfoState.SignedOut);

    private async Task Notify()
    {
        foreach (var client in _subscribers.Keys)
        {
            await client.GetCallback<IUserOperationsCallback>().UserInfoChanged(CurrentUser());
        }
    }
}
