/*
 * Central place for named-pipe endpoints and IPC settings shared by robot clients and servers.
 * Pipe names are computed once at type initialization. Each pipe helper goes through
 * RobotPipeListener, which pairs a named-pipe transport with a timeout. CreateIpcServer and the
 * proxy helpers then consume that pair. Two connection hooks guard proxies:
 * RobotServiceHostMustBeRunning fails fast when the machine host is absent, and
 * OnConnectingToUserService launches the user host when needed. Settings is read from
 * configuration once and supplies the default timeout and the message size cap everywhere.
 */
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Security.Principal;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using UiPath.Ipc;
using UiPath.Ipc.Transport.NamedPipe;
using UiPath.Robot.Api.Shared;
using UiPath.Shared;
using UiPath.Shared.Configuration;

namespace UiPath.Service.Api;

public static class Communication
{
    /// <summary>
    /// Must stay above RobotServicesPipeName, because static initializers run in textual order and
    /// the field would still be null if it were declared later.
    /// </summary>
    private static string _servicePipeName = "UiPathRobotServices";

    /// <summary>
    /// In service mode the robot services pipe gets one machine-wide name. Otherwise it gets a
    /// per-user name, so each user reaches their own host.
    /// </summary>
    public static readonly string RobotServicesPipeName = RobotDeployment.IsServiceMode ? PipeUtils.GetPipeName(_servicePipeName) : PipeUtils.GetPipeNameForUser(_servicePipeName);
    public static readonly string UserServicesPipeName = PipeUtils.GetPipeNameForUser("UiPathUserServices");
    public static readonly string RobotJsListenerServicesPipeName = PipeUtils.GetPipeNameForUser("UiPathRobotJsListenerServices");
    public static readonly string RobotJsDiscoveryServicesPipeName = PipeUtils.GetPipeName("UiPathRobotJsDiscoveryServices");
    public static readonly string RobotJsWorkflowServicesPipeName = PipeUtils.GetPipeNameForUser("UiPathRobotJsWorkflowServices");

    /// <summary>
    /// Loaded once from the "communicationSettings" section. Properties missing from configuration
    /// keep the defaults declared in CommunicationSettings.
    /// </summary>
    public static CommunicationSettings Settings { get; } = SharedAppConfiguration.GetSettings<CommunicationSettings>("communicationSettings");
    private static string UserHostPath { get; } = Deployment.GetInstallationPath(UserHostFileName);
    public static string UserHostFileName => "UiPath.Service.UserHost.exe";

    /// <summary>
    /// Pairs a callback object with its contract type. When a proxy is created, the service side
    /// can then call back into Instance through TCallback.
    /// </summary>
    public readonly struct CallbackInstance<TCallback> where TCallback : class
    {
        public TCallback Instance { get; }

        public CallbackInstance(TCallback instance) => Instance = instance;

        /// <summary>
        /// Registers Instance under typeof(TCallback) on the user services pipe and hands over
        /// OnConnectingToUserService, so the user host can be started on connect.
        /// </summary>
        public TContract CreateUserServiceProxy<TContract>() where TContract : class =>
            Communication
                .UserServicesPipe()
                .CreateProxyModern<TContract>(new ContractCollection { { typeof(TCallback), Instance } }, null, OnConnectingToUserService);
    }

    /// <summary>
    /// The optional timeout overrides only this pipe; null falls back to Settings.RequestTimeout
    /// (40 seconds unless configured).
    /// </summary>
    public static TransportAndTimeout UserServicesPipe(TimeSpan? timeout = null) => RobotPipeListener(UserServicesPipeName, timeout);
    public static TransportAndTimeout RobotServicesPipe() => RobotPipeListener(RobotServicesPipeName);
    public static TransportAndTimeout RobotJsListenerServicesPipe() => RobotPipeListener(RobotJsListenerServicesPipeName);
    public static TransportAndTimeout RobotJsDiscoveryServicesPipe() => RobotPipeListener(RobotJsDiscoveryServicesPipeName);
    public static TransportAndTimeout RobotJsWorkflowServicesPipe() => RobotPipeListener(RobotJsWorkflowServicesPipeName);
    public static TransportAndTimeout RobotChildSessionServicesPipe(string scope) => RobotPipeListener(PipeUtils.GetPipeNameForUser($"UiPathChildSessionServices_{scope}"));

    /// <summary>
    /// Transport, timeout and an empty endpoint collection are filled in first, and configure runs
    /// last. The callback can therefore add endpoints or override any of these values. A null
    /// Timeout falls back to Settings.RequestTimeout.
    /// </summary>
    public static IpcServer CreateIpcServer(this TransportAndTimeout transportAndTimeout, Action<IpcServer> configure)
    {
        var server = new IpcServer
        {
            Transport = transportAndTimeout.Transport,
            RequestTimeout = transportAndTimeout.Timeout ?? Settings.RequestTimeout,
            Endpoints = new ContractCollection()
        };
        configure(server);
        return server;
    }

    public static CallbackInstance<TCallback> GivenCallback<TCallback>(TCallback callback) where TCallback : class =>
        new CallbackInstance<TCallback>(callback);

    /// <summary>
    /// Connection hook for the machine service pipe: if the host's single-instance name is not
    /// acquired, it throws ServiceNotFoundException instead of letting the client wait on a pipe
    /// nobody serves.
    /// </summary>
    public static void RobotServiceHostMustBeRunning()
    {
        if (!RobotDeployment.IsInstanceRunning(RobotDeployment.RobotServiceHostInstanceName))
            throw new ServiceNotFoundException();
    }

    public static void RobotServicePipeNoCheck() { }

    /// <summary>
    /// Starts the user host executable from the installation path only when its instance is not
    /// already running. The call blocks until that started process exits.
    /// </summary>
    public static void OnConnectingToUserService()
    {
        if (!RobotDeployment.IsInstanceRunning(RobotDeployment.RobotUserHostInstanceName))
            ProcessUtils.Start(UserHostPath, waitToExit: true);
    }

    /// <summary>
    /// Builds a transport restricted by IOHelpers.AllowCurrentUser, with incoming messages capped
    /// at Settings.MaxMessageSizeInMegabytes, e.g. 10 MB by default.
    /// </summary>
    public static TransportAndTimeout RobotPipeListener(string pipeName, TimeSpan? timeout = default) =>
        new TransportAndTimeout
        {
            Transport = new NamedPipeServerTransport { PipeName = pipeName, AccessControl = security => IOHelpers.AllowCurrentUser(security, false), MaxReceivedMessageSizeInMegabytes = Settings.MaxMessageSizeInMegabytes },
            Timeout = timeout ?? Settings.RequestTimeout
        };

    /// <summary>
    /// Replaces the current-user access rule with read/write access for the authenticated-users
    /// SID. The transport is changed in place and also returned for chaining.
    /// </summary>
    public static NamedPipeServerTransport AllowEveryoneToConnect(this NamedPipeServerTransport serverTransport)
    {
        serverTransport.AccessControl = security => IOHelpers.Allow(security, WellKnownSidType.AuthenticatedUserSid, PipeAccessRights.ReadWrite);
        return serverTransport;
    }

    /// <summary>
    /// The struct is copied, but Transport is a reference, so the caller's original
    /// TransportAndTimeout sees the new access rule too.
    /// </summary>
    public static TransportAndTimeout AllowEveryoneToConnect(this TransportAndTimeout transportAndTimeout)
    {
        transportAndTimeout.Transport.AccessControl = security => IOHelpers.Allow(security, WellKnownSidType.AuthenticatedUserSid, PipeAccessRights.ReadWrite);
        return transportAndTimeout;
    }

    /// <summary>
    /// Overwrites any request timeout already set on the client with the configured default.
    /// </summary>
    public static IpcClient CommunicationSettings(this IpcClient client)
    {
        client.RequestTimeout = Settings.RequestTimeout;
        return client;
    }

    /// <summary>
    /// Writes the user-scoped environment variable; a null path deletes it. Failures are traced and
    /// swallowed, so registration never throws.
    /// </summary>
    private static void SetUserHostPath(string? path)
    {
        try
        {
            Environment.SetEnvironmentVariable("UIPATH_USER_SERVICE_PATH", path, EnvironmentVariableTarget.User);
        }
        catch (Exception error)
        {
            error.Trace();
        }
    }

    public static void RegisterUserHostPath() => SetUserHostPath(UserHostPath);
    public static void UnregisterUserHostPath() => SetUserHostPath(null);

    public static TransportAndTimeout RobotPipeSettingsModern(string pipeName, TimeSpan? timeout = default) =>
        new TransportAndTimeout
        {
            Transport = new NamedPipeServerTransport { PipeName = pipeName, AccessControl = security => IOHelpers.AllowCurrentUser(security, false), MaxReceivedMessageSizeInMegabytes = Settings.MaxMessageSizeInMegabytes },
            Timeout = timeout ?? Settings.RequestTimeout
        };

    /// <summary>
    /// Equivalent settings for the CoreIpc named-pipe type: same current-user access rule, size cap
    /// and timeout fallback.
    /// </summary>
    public static UiPath.CoreIpc.NamedPipe.NamedPipeSettings RobotPipeSettings(string pipeName, TimeSpan? timeout = default) =>
        new UiPath.CoreIpc.NamedPipe.NamedPipeSettings(pipeName)
        {
            AccessControl = security => IOHelpers.AllowCurrentUser(security, false),
            MaxReceivedMessageSizeInMegabytes = Settings.MaxMessageSizeInMegabytes,
            RequestTimeout = timeout ?? Settings.RequestTimeout
        };
}

/// <summary>
/// Setters are private, so values only change through configuration binding. The limit is a byte,
/// so it cannot exceed 255 MB.
/// </summary>
public sealed class CommunicationSettings
{
    public byte MaxMessageSizeInMegabytes { get; private set; } = 10;
    public TimeSpan InstallPackageTimeout { get; private set; } = TimeSpan.FromMinutes(20);
    public TimeSpan RequestTimeout { get; private set; } = TimeSpan.FromSeconds(40);
}

/// <summary>
/// Mutable struct carried by value; a null Timeout means "use Settings.RequestTimeout" in the
/// helpers above.
/// </summary>
public struct TransportAndTimeout
{
    public NamedPipeServerTransport Transport { get; set; }
    public TimeSpan? Timeout { get; set; }
}
