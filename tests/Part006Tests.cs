/*
 * Runs xunit tests of several robot and Studio clients against servers that listen on loopback
 * ports, and against a robot service started in-process. It covers the job attachments client, the
 * Integration Service connection client, cloud info, licence and feature-flag services, robot
 * settings, studio and user proxies, a JWT reader and a Postman document loader. Each test
 * instance starts its own orchestrator server and disposes it afterwards. The connection tests
 * instead share one server and client for the whole process. Small provider classes declared here
 * point every client at those servers with fixed URLs and tokens.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using UiPath.Activities.Api.Base;
using UiPath.ConnectionClient;
using UiPath.ConnectionClient.Contracts;
using UiPath.Platform.NetCore.JobAttachments.Contracts;
using UiPath.Ipc;
using UiPath.Models;
using UiPath.RestAPI;
using UiPath.Service.Api;
using UiPath.Robot.Activities.Api;
using UiPath.Studio.OnlineServices.Models;
using UiPath.Studio.OnlineServices.Services;
using UiPath.Studio.OnlineServices.Services.Interfaces;
using UiPath.Studio.OnlineServices.Services.Proteus;
using Xunit;

namespace UiPath.Tests;

// Part 037's job attachments client against the attachment endpoints of the orchestration-server
// stand-in, and part 004's connection client against the Integration Service stand-in
// (stubs/ConnectionsServer), part 015's cloud services against stubs/CloudServicesServer, all on
// 127.0.0.1, and part 014's robot proxies against the robot-service stand-in on the user's pipe.
public sealed class Part006Tests : IDisposable
{
    /// <summary>
    /// xunit creates a new class instance for each test, so each test gets its own server on a
    /// fresh port. The field initializer builds it before the constructor starts it.
    /// </summary>
    private readonly OrchestratorServer.Server _orchestrator = new(FreePort());

    public Part006Tests() => _orchestrator.Start();

    public void Dispose() => _orchestrator.Dispose();

    /// <summary>A port of 127.0.0.1 that nothing listens on now.</summary>
    internal static int FreePort()
    {
        // Binding to port 0 lets the operating system pick an unused port. Stopping the listener
        // right away releases that port so the server can bind to it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>The robot's access provider as the clients see it: resource URLs and tokens by scope.</summary>
    private sealed class Robot(Func<string, string> urls, Func<bool, string> token) : IAccessProvider, IExecutorRuntime
    {
        /// <summary>
        /// Returns itself, so one object serves both as the executor runtime and as its access
        /// provider.
        /// </summary>
        public IAccessProvider AccessProvider => this;
        /// <summary>
        /// The scope is ignored and only the force flag picks the token. A forced refresh can
        /// therefore return a different token than an ordinary request.
        /// </summary>
        public Task<string> GetAccessToken(string scope, bool force = false) => Task.FromResult(token(force));
        public Task<string> GetAccessToken(string scope, bool force, CancellationToken cancellationToken) => Task.FromResult(token(force));
        public Task<string> GetResourceUrl(string scope) => Task.FromResult(urls(scope));
        public Task<string> GetResourceUrl(string scope, CancellationToken cancellationToken) => Task.FromResult(urls(scope));
        public void Dispose() { }
    }

    // The client the robot's activities get (JobAttachmentsClient.Instance), made anew per test, with
    // the executor runtime the robot registers pointing it at the stand-in.
    private IJobAttachments NewAttachmentsClient()
    {
        // The registration goes on the process-wide default resolver and happens before the client
        // is created. Every scope then resolves to this test's server base address, and every
        // token is "robot-token".
        ServiceResolver.Default.Register<IExecutorRuntime>(new Robot(_ => _orchestrator.BaseAddress, _ => "robot-token"));
        // The implementation is looked up by its full name in the contract assembly. It is created
        // with nonPublic: true, so a non-public parameterless constructor is accepted.
        var type = typeof(IJobAttachments).Assembly.GetType("UiPath.Platform.NetCore.JobAttachments.Implementation.JobAttachmentsClient");
        return (IJobAttachments)Activator.CreateInstance(type, nonPublic: true);
    }

    [Fact]
    public async Task JobAttachments_upload_download_and_bind_to_a_job()
    {
        var client = NewAttachmentsClient();
        // With the server's default advertised versions, the support check passes before any
        // attachment call.
        Assert.True(await client.CheckSupportAsync(default));

        // The upload returns the attachment whose Id is then used for download and binding. The
        // downloaded body must match the uploaded text exactly.
        var attachment = await client.UploadAttachmentAsync("report.txt", new MemoryStream(Encoding.UTF8.GetBytes("total: 42")));
        using (var download = await client.DownloadAttachmentAsync(attachment.Id.ToString()))
        {
            Assert.Equal("total: 42", await new StreamReader(download).ReadToEndAsync());
        }
        // The job id is random, and the bound attachment still reports the uploaded file name.
        var bound = await client.BindAttachmentToJobAsync(attachment.Id.ToString(), Guid.NewGuid().ToString());
        Assert.Equal("report.txt", bound.Name);
    }

    [Fact]
    public async Task JobAttachments_are_refused_by_a_server_older_than_20()
    {
        // The advertised list lacks version 20, so the support check returns false and the upload
        // throws NotSupportedException.
        _orchestrator.ApiSupportedVersions = "18.0,19.0";
        var client = NewAttachmentsClient();

        Assert.False(await client.CheckSupportAsync(default));
        await Assert.ThrowsAsync<NotSupportedException>(() => client.UploadAttachmentAsync("a.txt", new MemoryStream()));
    }

    [Fact]
    public async Task JobAttachments_unknown_attachment_fails_with_the_server_answer()
    {
        var client = NewAttachmentsClient();

        // A random id is unknown to the server. The exception exposes both the 404 status and the
        // server's response body text.
        var error = await Assert.ThrowsAsync<OrchestratorHttpException>(() => client.DownloadAttachmentAsync(Guid.NewGuid().ToString()));
        Assert.Equal(HttpStatusCode.NotFound, error.StatusCode);
        Assert.Contains("no such attachment", error.ResponseBody);
        // A whitespace-only attachment id is rejected with ArgumentNullException.
        await Assert.ThrowsAsync<ArgumentNullException>(() => client.BindAttachmentToJobAsync(" ", "job"));
    }

    // ConnectionClientBuilder keeps the first client it builds for the whole process, so all
    // connection tests share one stand-in. Its access provider hands out a stale token until asked
    // to refresh; the stand-in takes only the fresh one.
    private static readonly Lazy<(ConnectionsServer.Server Server, IConnectionClient Client)> Connections = new(() =>
    {
        var server = new ConnectionsServer.Server(FreePort());
        server.Start();
        // Only "fresh-token" is accepted, so requests succeed only after the client asks the
        // provider with force set to true.
        server.AcceptedTokens["fresh-token"] = true;
        server.AddConnector("uipath-mail", "Mail");
        // Slack gets a connector but no connection; the error test relies on this to get
        // DefaultConnectionNotFound.
        server.AddConnector("slack", "Slack");
        // Scopes other than "connections" and "elements" would throw KeyNotFoundException from the
        // dictionary indexer inside the provider.
        var urls = new Dictionary<string, string> { ["connections"] = server.ConnectionsUrl, ["elements"] = server.ElementsUrl };
        var client = new ConnectionClientBuilder().Build(new Robot(scope => urls[scope], force => force ? "fresh-token" : "stale-token"));
        return (server, client);
    });

    [Fact]
    public async Task Connections_are_listed_and_their_tokens_cached_until_refreshed()
    {
        // All connection tests share this server, so each test adds its own connection and checks
        // it by id rather than by counting.
        var (server, client) = Connections.Value;
        var id = server.AddConnection("uipath-mail", "work mail", isDefault: true);

        // forceRefresh makes each of these calls reach the server instead of reading earlier
        // cached results.
        Assert.True(await client.IsConnectionServiceEnabled(forceRefresh: true));
        Assert.Contains(await client.ListConnectionsAsync("uipath-mail", forceRefresh: true, default), c => c.Id == id);
        Assert.Equal("uipath-mail", (await client.GetConnectionAsync(id)).Connector.Key);
        Assert.Contains(await client.ListConnectorsAync(forceRefresh: true), c => c.Key == "uipath-mail");

        // The server issues tokens that begin with the connection id.
        var token = await client.GetAccessToken(id);
        Assert.StartsWith(id, token.AccessToken);
        // A second plain request returns the cached token unchanged. GetFreshAccessToken fetches
        // again and gets a different value.
        Assert.Equal(token.AccessToken, (await client.GetAccessToken(id)).AccessToken);
        Assert.NotEqual(token.AccessToken, (await client.GetFreshAccessToken(id)).AccessToken);
    }

    [Fact]
    public async Task Connections_ping_drops_a_cached_connection_whose_state_changed()
    {
        var (server, client) = Connections.Value;
        var id = server.AddConnection("uipath-mail", "old mail");
        // This first read caches the connection in the Enabled state.
        Assert.Equal("Enabled", (await client.GetConnectionAsync(id)).State);

        server.SetState(id, "Failed");
        // The server now says Failed, but the cached read still returns Enabled. CheckConnection
        // reports Failed and drops the cached entry, so the next read fetches Failed from the
        // server.
        Assert.Equal("Enabled", (await client.GetConnectionAsync(id)).State);
        Assert.Equal("Failed", (await client.CheckConnection(id)).Status);
        Assert.Equal("Failed", (await client.GetConnectionAsync(id)).State);
    }

    [Fact]
    public async Task Connections_errors_carry_the_status_and_code_of_the_service()
    {
        var (_, client) = Connections.Value;

        // forceRefresh makes the lookup reach the server. The error keeps the HTTP status and the
        // service's own error code.
        var error = await Assert.ThrowsAsync<ConnectionHttpException>(() => client.GetConnectionAsync("nope", default, forceRefresh: true));
        Assert.Equal(HttpStatusCode.NotFound, error.StatusCode);
        Assert.Equal("ConnectionNotFound", error.ErrorCode);
        // An empty connection id is rejected with ArgumentNullException.
        await Assert.ThrowsAsync<ArgumentNullException>(() => client.GetAccessToken(""));
        // The slack connector has no connection at all, so asking for its default fails with
        // DefaultConnectionNotFound.
        Assert.Equal("DefaultConnectionNotFound", (await Assert.ThrowsAsync<ConnectionHttpException>(() => client.GetDefaultConnectionAsync("slack", default, true))).ErrorCode);
    }

    [Fact]
    public async Task Connections_cache_fetches_again_after_a_failed_fetch()
    {
        // A private named cache keeps this test apart from the cache the shared connection client
        // uses.
        using var cache = new System.Runtime.Caching.MemoryCache("failed-fetch");

        // The first factory faults and its exception reaches the caller. The second call, with the
        // same key, runs the new factory and returns "up", which shows the failure was not cached.
        await Assert.ThrowsAsync<HttpRequestException>(() => UiPath.ConnectionClient.Helpers.CacheHelpers<string>.GetValueFromCache(
            cache, "status", () => Task.FromException<string>(new HttpRequestException("unreachable"))));
        Assert.Equal("up", await UiPath.ConnectionClient.Helpers.CacheHelpers<string>.GetValueFromCache(cache, "status", () => Task.FromResult("up")));
    }

    /// <summary>The signed-in user's token, as the robot's user operations hand it to the cloud clients.</summary>
    private sealed class Tokens(string token) : IAccessTokenProvider
    {
        /// <summary>
        /// The same token is returned whatever the refresh flag or scope.
        /// </summary>
        public Task<string> GetAccessToken(bool shouldRefresh, string scope, CancellationToken cancellationToken = default) => Task.FromResult(token);
    }

    /// <summary>The connection settings as the robot reports them (ConnectionSettingsService needs the robot service).</summary>
    private sealed class Connected(IOnlineServicesConnectionSettings settings) : IConnectionSettingsService
    {
        /// <summary>
        /// Current and fresh settings are the same object. The change event never fires because its
        /// accessors discard handlers, and tenant changes always report false.
        /// </summary>
        public UiPath.Studio.OnlineServices.Models.ConnectionStatus Status => settings.Status;
        public event EventHandler<ConnectionStatusEventArgs> ConnectionChanged { add { } remove { } }
        public Task<IOnlineServicesConnectionSettings> GetCurrentSettings(CancellationToken cancellationToken = default) => Task.FromResult(settings);
        public Task<string> GetTenantId(CancellationToken cancellationToken = default) => Task.FromResult(settings.TenantId);
        public Task<IOnlineServicesConnectionSettings> GetFreshSettings(CancellationToken cancellationToken = default) => Task.FromResult(settings);
        public Task<bool> ChangeTenantAsync(Tenant newTenant) => Task.FromResult(false);
    }

    /// <summary>The app's version (the library is built without a file version, which ApplicationVersionInfo reads).</summary>
    private sealed class AppVersion : UiPath.Studio.Contracts.IApplicationVersionInfo
    {
        /// <summary>
        /// Fixed at 24.10 for every caller.
        /// </summary>
        public Version CurrentVersion => new(24, 10);
        public string Copyright => "";
        public string CurrentVersionWithPreReleaseTags => "24.10";
        public bool IsPreRelease => false;
        public DateTime BuildDate => DateTime.Today;
        public bool IsInternalBuild => false;
    }

    /// <summary>
    /// Starts a cloud server on a free port and registers user alice with token "alice-token". The
    /// value AddUser returns becomes the settings' URL, and scope URLs are built as base + "acme/"
    /// + scope + "_". The caller owns the returned server and must dispose it.
    /// </summary>
    private static (CloudServicesServer.Server Cloud, CloudServicesServer.User User, OnlineServicesConnectionSettings Settings) Cloud()
    {
        var cloud = new CloudServicesServer.Server(FreePort());
        cloud.Start();
        var user = new CloudServicesServer.User("acme", "DefaultTenant", "alice", "alice@acme.test", new[] { "Robots.View" });
        var settings = new OnlineServicesConnectionSettings { OrganizationId = "acme-id" };
        settings.UpdateUrls(cloud.AddUser("alice-token", user), scope => Task.FromResult($"{cloud.BaseAddress}acme/{scope}_"));
        return (cloud, user, settings);
    }

    [Fact]
    public async Task CloudInfo_reads_the_organization_api_version_and_tenant()
    {
        var (cloud, user, settings) = Cloud();
        // Disposes the cloud server when the test ends.
        using var _ = cloud;

        // "alice-token" matches the registered user, so the cloud answers for the acme
        // organization.
        var info = await new CloudInfoService(new CloudApiClient(new Tokens("alice-token"))).GetCloudInfoAsync(settings);

        Assert.Equal(("acme Inc.", "acme"), (info.OrganizationName, info.OrganizationLogicalName));
        Assert.True(info.IsCloud);
        // The API version is parsed into a Version and compared as 20.10.
        Assert.Equal(new Version(20, 10), info.ApiVersion);
        // The expected tenant id is computed by the server's own TenantKey for this user.
        Assert.Equal(CloudServicesServer.Server.TenantKey(user), info.TenantId);
    }

    [Fact]
    public async Task CloudInfo_for_a_caller_the_cloud_does_not_know_stays_empty()
    {
        var (cloud, _, settings) = Cloud();
        using var _ = cloud;

        // An unregistered token yields an info object with null fields and IsCloud false rather
        // than an exception.
        var info = await new CloudInfoService(new CloudApiClient(new Tokens("someone-else"))).GetCloudInfoAsync(settings);

        Assert.Null(info.OrganizationName);
        Assert.Null(info.TenantId);
        Assert.False(info.IsCloud);
    }

    [Fact]
    public async Task CloudLicenseInfo_is_never_granted_when_the_licence_server_refuses()
    {
        var (cloud, _, settings) = Cloud();
        using var _ = cloud;
        // The service is loaded by name and created through reflection. Its constructor receives a
        // settings service and a factory that builds a fresh API client per call.
        var type = typeof(ICloudLicenseInfoService).Assembly.GetType("UiPath.Studio.OnlineServices.Services.CloudLicenseInfoService");
        var licence = (ICloudLicenseInfoService)Activator.CreateInstance(type, new Connected(settings), (Func<ICloudApiClient>)(() => new CloudApiClient(new Tokens("alice-token"))));

        // A refused licence query gives null, and null is also what stays cached.
        Assert.Null(await licence.QueryLicenseInfo());
        Assert.Null(licence.CachedValue);
    }

    [Fact]
    public async Task FeatureFlags_from_the_registered_services_are_read_from_the_tenant_server_with_its_port()
    {
        var (cloud, _, settings) = Cloud();
        using var _ = cloud;
        // The organization id changes from "acme-id", set by Cloud(), to "acme" before the flags
        // service is resolved.
        settings.OrganizationId = "acme";
        cloud.FeatureFlags["Studio.NewDesigner"] = true;
        cloud.FeatureFlags["Studio.Theme"] = "dark";
        // The settings, user token, REST client and app version are registered before
        // RegisterCommon. The flags service is then resolved from the same locator.
        using var serviceLocator = UiPath.Studio.App.ServiceLocator.ServiceLocator.New();
        serviceLocator.RegisterInstance<IConnectionSettingsService>(new Connected(settings));
        serviceLocator.RegisterInstance<IAccessTokenProvider>(new Tokens("alice-token"));
        serviceLocator.RegisterType<IRestApi, RestApi>();
        serviceLocator.RegisterInstance<UiPath.Studio.Contracts.IApplicationVersionInfo>(new AppVersion());
        UiPath.Studio.OnlineServices.ServiceRegistry.RegisterCommon(serviceLocator);
        var flags = serviceLocator.ResolveType<ICloudProteusFlagsService>();

        // Update starts a fetch. It is awaited so the assertions read the flags only after the
        // fetch completes.
        flags.Update();
        await flags.WaitActiveUpdate(default);

        Assert.Equal(true, flags.GetValue("Studio.NewDesigner").Value);
        Assert.Equal("dark", flags.GetValue("Studio.Theme").Value);
        // Exactly the two flags set on the server come back.
        Assert.Equal(2, flags.GetAllFlags().Count);
    }

    [Fact]
    public async Task RobotSettings_proxy_connects_the_robot_and_reads_its_settings()
    {
        // await using stops the robot service at the end of the test, and the proxies are created
        // only after Start.
        await using var robot = new RobotServiceServer.RobotService();
        robot.Start();
        var settings = SettingsProxyFactory.Create();

        // A valid URL connects and is read back unchanged. "not a url" makes ConnectToServer
        // return false instead of throwing.
        Assert.True(await settings.ConnectToServer(new ConnectToServerParameters("http://127.0.0.1:5125/acme/DefaultTenant", "machine-key")));
        Assert.Equal("http://127.0.0.1:5125/acme/DefaultTenant", await settings.GetOrchestratorUrl());
        // Setting the log level returns true, and the new level is read back.
        Assert.True(await settings.SetLogLevel(new SetValueParameters<LogLevel>(LogLevel.Warning)));
        Assert.Equal(LogLevel.Warning, await settings.GetLogLevel());
        Assert.False(await settings.ConnectToServer(new ConnectToServerParameters("not a url", "machine-key")));
    }

    [Fact]
    public async Task RobotStudioOperations_report_the_robot_online_once_connected_and_never_licensed()
    {
        await using var robot = new RobotServiceServer.RobotService();
        robot.Start();
        var studio = StudioOperationsProxyFactory.Create();
        var cloud = new CloudOperationsService(studio);

        // Before any connection, the robot is not cloud connected and its info reports Offline.
        Assert.False(await cloud.IsCloudConnected());
        Assert.True((await studio.GetRobotInfo(new StudioAgentMessage())).Offline);

        // A separate settings proxy connects the robot. The studio proxy and
        // CloudOperationsService then see the new state.
        Assert.True(await SettingsProxyFactory.Create().ConnectToServer(new ConnectToServerParameters("http://127.0.0.1:5125/acme/DefaultTenant", "machine-key")));
        Assert.True(await cloud.IsCloudConnected());
        // Once connected, GetRobotInfo fails with RemoteException, which the test name treats as
        // the robot never being licensed.
        await Assert.ThrowsAsync<RemoteException>(() => studio.GetRobotInfo(new StudioAgentMessage()));
    }

    [Fact]
    public async Task RobotUserOperations_sign_in_and_hand_the_cloud_clients_the_user_token()
    {
        var (cloud, _, _) = Cloud();
        using var _ = cloud;
        await using var robot = new RobotServiceServer.RobotService();
        robot.Start();
        // The robot service signs alice in and returns "alice-token" for every scope. Scope URLs
        // point at the cloud server under acme.
        robot.SignInAs(new UserInfo("u1", "alice", "alice@acme.test", "Alice", "Smith"), scope => "alice-token", scope => $"{cloud.BaseAddress}acme/{scope}_");
        // Both constructor factories return null in this test.
        var userOperations = new UserOperationsService(() => null, () => null);

        // Initialize reads the signed-in user from the robot service.
        await userOperations.Initialize();
        Assert.True(userOperations.IsUserSignedIn);
        Assert.Equal("alice", userOperations.UserInfoWrapper.User?.UserName);
        var settings = new OnlineServicesConnectionSettings();
        // userOperations is handed to UpdateUrls and then to CloudApiClient as the token provider.
        // The organization lookup therefore sends alice's token to the cloud server.
        settings.UpdateUrls($"{cloud.BaseAddress}acme/DefaultTenant", userOperations);
        Assert.Equal("acme Inc.", (await new CloudInfoService(new CloudApiClient(userOperations)).GetCloudInfoAsync(settings)).OrganizationName);

        await userOperations.SignOut();
        Assert.False(userOperations.IsUserSignedIn);
        // After sign-out, asking for a token fails with RemoteException.
        await Assert.ThrowsAsync<RemoteException>(() => userOperations.GetAccessToken(false, "Orchestrator"));
    }

    [Fact]
    public async Task ConnectionSettings_from_the_registered_services_follow_the_robot_and_keep_its_licence_error()
    {
        await using var robot = new RobotServiceServer.RobotService();
        robot.Start();
        using var serviceLocator = UiPath.Studio.App.ServiceLocator.ServiceLocator.New();
        serviceLocator.RegisterInstance<ISettingsOperations>(SettingsProxyFactory.Create());
        serviceLocator.RegisterInstance<IStudioOperations>(StudioOperationsProxyFactory.Create());
        serviceLocator.RegisterType<IRestApi, RestApi>();
        serviceLocator.RegisterInstance<UiPath.Studio.Contracts.IApplicationVersionInfo>(new AppVersion());
        // Register wires the connection settings service on top of the settings and studio proxies
        // registered just above.
        UiPath.Studio.OnlineServices.ServiceRegistry.Register(serviceLocator);
        var connection = serviceLocator.ResolveType<IConnectionSettingsService>();

        // Before the robot connects, the settings report NoOrchestrator.
        Assert.Equal(UiPath.Studio.OnlineServices.Models.ConnectionStatus.NoOrchestrator, (await connection.GetCurrentSettings()).Status);

        Assert.True(await SettingsProxyFactory.Create().ConnectToServer(new ConnectToServerParameters("http://127.0.0.1:5125/acme/DefaultTenant", "machine-key")));
        // GetFreshSettings rereads the robot after the connection. The licence failure appears as
        // UnknownError, with the RemoteException kept in Error.
        var settings = (OnlineServicesConnectionSettings)await connection.GetFreshSettings();
        Assert.Equal(UiPath.Studio.OnlineServices.Models.ConnectionStatus.UnknownError, settings.Status);
        Assert.IsType<RemoteException>(settings.Error);
    }

    /// <summary>
    /// Builds an unsigned token: header {"alg":"none"} and the payload are each serialized to JSON
    /// and base64url-encoded, then joined by a dot. The trailing dot leaves the signature part
    /// empty, so the result has three parts.
    /// </summary>
    private static string Jwt(object payload) =>
        string.Join('.', new[] { new { alg = "none" }, payload }.Select(part => System.Buffers.Text.Base64Url.EncodeToString(System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(part)))) + ".";

    [Fact]
    public async Task UserInfoJWT_reads_the_user_organization_and_expiry_from_the_token()
    {
        var handler = new UiPath.Studio.OnlineServices.UserInfoJWTHandler();
        // exp is 1900000000 seconds after the Unix epoch.
        var token = Jwt(new { UserId = "u1", OrganizationId = "acme-id", exp = 1900000000 });

        Assert.Equal(new UserInfoJWTPayload("u1", "acme-id"), await handler.GetUserInfo(token));
        Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(1900000000), await handler.GetTokenExpiration(token));
        // A payload without exp gives a null expiration.
        Assert.Null(await handler.GetTokenExpiration(Jwt(new { UserId = "u1" })));
        // ThrowsAnyAsync accepts ArgumentException or any subclass for the malformed string.
        await Assert.ThrowsAnyAsync<ArgumentException>(() => handler.GetUserInfo("not a token"));
    }

    [Fact]
    public async Task Postman_workspaces_of_the_api_key_load_as_operations_from_the_address_the_setting_names()
    {
        // Alice's key owns two workspaces and bob's key owns one; the server is disposed when the
        // test ends.
        using var postman = new PostmanServer.Server(FreePort());
        postman.Start();
        // The Team workspace has one collection, Orders, with a host variable. It has two
        // environments: Test with a token and Empty with no values.
        postman.Add("PMAK-alice", new("Team", "team", [new("Orders", "the order API", new() { ["host"] = "127.0.0.1" })], [new("Test", new() { ["token"] = "t1" }), new("Empty", new())]));
        postman.Add("PMAK-alice", new("Drafts", "personal", [], []));
        postman.Add("PMAK-bob", new("Bob's", "personal", [new("Other", null, null)], []));
        // The service reads the API address from this environment variable. The finally block
        // clears it so other tests do not see it.
        Environment.SetEnvironmentVariable("UIPATH_POSTMAN_API_URL", postman.BaseAddress.TrimEnd('/'));
        try
        {
            var service = Part025Tests.Service();

            var loaded = await service.LoadDocumentAsync("PMAK-alice", default);

            Assert.True(loaded.IsSuccess);
            // Drafts has no collections, so alice's key yields only the Orders operation. Its
            // client label is the workspace name followed by its type in parentheses.
            var operation = Assert.Single(loaded.WebServiceInnerObject.Operations);
            Assert.Equal(("Orders", "Team (team)", "the order API"), (operation.Name, operation.Client, operation.Description));
            var workspace = Assert.Single(Newtonsoft.Json.JsonConvert.DeserializeObject<List<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Postman.PostmanWorkspace>>(loaded.WebServiceInnerObject.RawDocument));
            // The Empty environment has no values and is left out, so only Test remains.
            Assert.Equal(["Test"], workspace.Environments.Select(e => e.Name));
            Assert.Equal("127.0.0.1", Assert.Single(workspace.Collections.Single().Variables).Value);
            // An API key the server does not know fails to load.
            Assert.False((await service.LoadDocumentAsync("PMAK-nobody", default)).IsSuccess);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UIPATH_POSTMAN_API_URL", null);
        }
    }
}
