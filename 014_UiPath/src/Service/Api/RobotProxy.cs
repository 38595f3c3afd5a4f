/*
 * Client side of the named-pipe link to the robot service. It defines message types that carry
 * call arguments, status types returned by the service, and extension shortcuts that wrap plain
 * values into those messages. RobotProxy forwards each call over an IPC channel. Before a new
 * connection it makes sure a service is running; when no machine-wide service is installed, it
 * starts the user-mode host and waits for its initialized event. After a new connection it
 * subscribes to events, and callbacks then arrive through the IAgentEvents methods, which re-raise
 * them as .NET events on the proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Ipc.NamedPipe;
using UiPath.Models;
using UiPath.Models.Service;
using UiPath.Shared;
using UiPath.Shared.Configuration;
using UiPath.Shared.Threading;
using Nito.AsyncEx.Interop;
using UiPath.Models.JobExceptionExtensions;
using Microsoft.Extensions.DependencyInjection;
using UiPath.Ipc;
using System.Collections.Generic;

namespace UiPath.Service.Api
{
    public class StartJobArgs : Message
    {
        public JobModel JobModel { get; }
        public string Password { get; }

        /// <summary>
        /// Password is optional and stays null when not supplied.
        /// </summary>
        public StartJobArgs(JobModel jobModel, string password = null)
        {
            JobModel = jobModel;
            Password = password;
        }
    }

    /// <summary>
    /// This message can be used by an agent/client to notify any other agent/client of a new connection
    /// </summary>
    public class ConnectionInfoMessage : Message
    {
        public ConnectionInfoMessage(IConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo;
        }

        /// <summary>
        /// Auto type-name handling writes the concrete type alongside the value, because the
        /// property is declared as an interface and the receiver must know which class to rebuild.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto)]
        public IConnectionInfo ConnectionInfo { get; }
    }

    public class PersistenceIdMessage : Message
    {
        public Guid PersistenceId { get; }

        public PersistenceIdMessage(Guid persistenceId)
        {
            PersistenceId = persistenceId;
        }
    }

    public class GetSettingArgs : Message
    {
        public SettingsName Setting { get; }

        public GetSettingArgs(SettingsName setting)
        {
            Setting = setting;
        }
    }

    public class SetSettingArgs : Message
    {
        public SettingsName Setting { get; }

        public object Value { get; }

        public SetSettingArgs(SettingsName setting, object value)
        {
            Setting = setting;
            Value = value;
        }
    }

    public class GetProcessDetailsByIdArgs : Message
    {
        public string PackageId { get; }
        public string FolderPath { get; }

        public GetProcessDetailsByIdArgs(string packageId, string folderPath)
        {
            PackageId = packageId;
            FolderPath = folderPath;
        }
    }

    public class LogInParameters : Message
    {
        public LogInParameters(int clientProcessId)
        {
            ClientProcessId = clientProcessId;
        }

        public int ClientProcessId { get; }
    }

    public class UserStatus
    {
        public OrchestratorStatus OrchestratorStatus { get; set; }
        /// <summary>
        /// Nullable: a status can arrive without any robot data.
        /// </summary>
        public RobotData? Robot { get; set; }
    }

    public struct RobotData
    {
        public UiPath.Models.Service.Models.RobotType RobotType { get; set; }
        public bool IsOrchestratorCommunityEdition { get; set; }
        public bool HasLicense { get; set; }
        public SettingsDictionary ServerExecutionSettings { get; set; }
    }

    public class OrchestratorStatusChangedEventArgs : Message
    {
        public OrchestratorStatusChangedEventArgs(OrchestratorStatus orchestratorStatus)
        {
            OrchestratorStatus = orchestratorStatus;
        }

        public OrchestratorStatus OrchestratorStatus { get; }
    }

    /// <summary>
    /// Carries no data; receiving the message is the whole signal.
    /// </summary>
    public class ProcessListChangedEventArgs : Message
    { }

    public static class IRobotProxyExtensions
    {
        /// <summary>
        /// Identifies the caller by the current process id, which the service receives as
        /// ClientProcessId.
        /// </summary>
        public static Task<UserStatus> LogInUser(this IRobotProxy proxy,CancellationToken ct = default) => 
            proxy.LogInUser(new LogInParameters(EnvironmentUtils.CurrentProcessId), ct);
        public static Task<bool> ConnectToServerOld(this IRobotProxy proxy, IConnectionInfo connectionInfo) =>
            proxy.ConnectToServerOld(new ConnectionInfoMessage(connectionInfo));

        /// <summary>
        /// Like the other shortcuts here, wraps the plain values in the message type the proxy
        /// method expects.
        /// </summary>
        public static Task<object> GetSettingValue(this IRobotProxy proxy, SettingsName setting) =>
            proxy.GetSettingValue(new GetSettingArgs(setting));

        public static Task<bool> SetSettingValue(this IRobotProxy proxy, SettingsName setting, object value) =>
            proxy.SetSettingValue(new SetSettingArgs(setting, value));
    }

    /// <summary>
    /// The Robot Proxy that can be used by any UiPath signed clients that needs to communicate with the Robot Service
    /// </summary>
    public class RobotProxy : IRobotProxy
    {
        #region Private Fields

        /// <summary>
        /// Built once in the constructor, with logging and the IPC services registered, and handed
        /// to the named-pipe client builder.
        /// </summary>
        protected readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Picks the host executable in the application's base directory: the machine-wide host
        /// when the service is installed, otherwise the per-user host.
        /// </summary>
        private string ServiceHostPath => Path.Combine(
            AppDomain.CurrentDomain.BaseDirectory,
            MachineConfiguration.IsServiceInstalled ? "UiPath.Service.Host.exe" : "UiPath.Service.UserHost.exe");
        #endregion

        #region Constructors
        /// <summary>
        /// eventScheduler is passed to the channel as its task scheduler. The proxy registers
        /// itself as the callback instance, so IAgentEvents calls from the service reach the
        /// dispatchers below.
        /// </summary>
        public RobotProxy(TaskScheduler eventScheduler = null)
        {
            IServiceProvider DefaultServices()
            {
                var services = new ServiceCollection();
                services.AddIpcWithLogging();
                return services.BuildServiceProvider();
            }
            _serviceProvider = DefaultServices();
            // The connection factory runs while a connection is being set up, and the before-call
            // hook runs before each call; together they tie service start-up and event
            // subscription to the channel.
            Channel = Communication.CommunicationSettings<IClientOperations, IAgentEvents>(new NamedPipeClientBuilder<IClientOperations, IAgentEvents>(Communication.RobotEndpointName, _serviceProvider)
                .CallbackInstance(this).AllowImpersonation())
                .ConnectionFactory(OnEstablishingConnection)
                .BeforeCall(OnEstablishedConnection)
                .TaskScheduler(eventScheduler)
                .Build();
        }

        #endregion

        #region Private Properties
        private IClientOperations Channel { get; }
        #endregion

        #region Private Methods
        /// <summary>
        /// Only makes sure a service is running, and returns null instead of supplying a connection
        /// of its own.
        /// </summary>
        private async Task<Connection> OnEstablishingConnection(Connection currentConnection, CancellationToken ct)
        {
            try
            {
                await EnsureService(ct);
            }
            catch
            {
                // ServiceUnavailable is raised on a separate task, so a slow or throwing handler
                // cannot delay or replace the original exception. The original is rethrown to fail
                // the connection attempt, and errors from the task are traced.
                Task.Run(() => ServiceUnavailable?.Invoke(this, EventArgs.Empty)).TraceError();
                throw;
            }

            return null;
        }

        private async Task OnEstablishedConnection(CallInfo callInfo, CancellationToken ct)
        {
            // Calls on an existing connection skip this, so subscription happens once per new
            // connection.
            if (!callInfo.NewConnection)
            {
                return;
            }

            await Channel.SubscribeToEvents();
        }

        /// <summary>
        /// Does nothing when a service instance is already running. Throws when the installed
        /// machine service is not running, because only the user-mode host is ever started from
        /// here.
        /// </summary>
        private async Task EnsureService(CancellationToken ct)
        {
            // start the UserRobotService if the singleton service has not been started
            if (!ServiceSynchronization.IsServiceStarted())
            {
                if (MachineConfiguration.IsServiceInstalled) // if the singleton service is installed it shouldn't have stopped by itself when the RDR ended
                {
                    throw new Exception(Service.Api.Properties.Resources.ServiceNotFound);
                }
                // The handle is obtained before the host process starts, so it already exists when
                // the host signals initialization.
                using (var userServiceInitialized = ServiceSynchronization.GetUserServiceInitializedEvent())
                {
                    StartUserService();

                    try
                    {
                        // Waits without blocking until the host signals or ct is canceled. A
                        // failure of either kind, cancellation included, surfaces as the
                        // CouldNotStartUserModeService exception with the original as its inner
                        // exception.
                        await WaitHandleAsyncFactory.FromWaitHandle(userServiceInitialized, ct);
                    }
                    catch (Exception e)
                    {
                        throw new Exception(Service.Api.Properties.Resources.CouldNotStartUserModeService, e);
                    }
                }
            }
        }
        #endregion

        #region Public Events

        public event EventHandler<JobCompletedEventArgs> JobCompleted;

        public event EventHandler<JobStatusChangedEventArgs> JobStatusChanged;

        public event EventHandler<OrchestratorStatusChangedEventArgs> OrchestratorStatusChanged;

        public event EventHandler<EventArgs> ServiceUnavailable;

        public event EventHandler<ProcessListChangedEventArgs> ProcessListChanged;

        #endregion

        #region Event Dispatchers
        /// <summary>
        /// Each dispatcher raises its event synchronously and does nothing when there are no
        /// subscribers. These async methods contain no await, so an exception from a handler is
        /// stored in the returned task instead of being thrown to the caller.
        /// </summary>
        async Task IAgentEvents.OnJobCompleted(JobCompletedEventArgs args)
        {
            JobCompleted?.Invoke(this, args);
        }

        async Task IAgentEvents.OnJobStatusUpdated(JobStatusChangedEventArgs args)
        {
            JobStatusChanged?.Invoke(this, args);
        }

        async Task IAgentEvents.OnOrchestratorStatusChanged(OrchestratorStatusChangedEventArgs args)
        {
            OrchestratorStatusChanged?.Invoke(this, args);
        }

        async Task IAgentEvents.OnProcessListChanged(ProcessListChangedEventArgs args)
        {
            ProcessListChanged?.Invoke(this, args);
        }
        #endregion

        /// <summary>
        /// Virtual, unlike the other forwarders, so a derived proxy can override how jobs start.
        /// </summary>
        public virtual Task<bool> StartJob(StartJobArgs args) => Channel.StartJob(args);
        public Task RemovePersistenceFile(PersistenceIdMessage persistenceId) => Channel.RemovePersistenceFile(persistenceId);

        /// <summary>
        /// These methods pass their arguments to the channel unchanged. Any of them can open a new
        /// connection and so trigger service start-up and event subscription.
        /// </summary>
        public Task<bool> ConnectToServerOld(ConnectionInfoMessage connectionInfo) => Channel.ConnectToServerOld(connectionInfo);

        public Task<bool> DisconnectFromServerOld(Message message = null) => Channel.DisconnectFromServerOld(message);

        public Task<object> GetSettingValue(GetSettingArgs args) => Channel.GetSettingValue(args);

        public Task<bool> SetSettingValue(SetSettingArgs args) => Channel.SetSettingValue(args);

        public Task<string> GetRobotVersion() => Channel.GetRobotVersion();

        public Task<IReadOnlyCollection<NuGetFeed>> GetFeeds(Message message = null) => Channel.GetFeeds(message);

        public Task<PublishedProcess> GetProcessDetailsById(GetProcessDetailsByIdArgs args) => Channel.GetProcessDetailsById(args);

        public Task<bool> PublishPackage(PublishPackageArgs args)
        {
            // Converts seconds into the request timeout before sending; for example,
            // TimeoutSeconds = 300 gives a five-minute RequestTimeout. This modifies the caller's
            // args object.
            args.RequestTimeout = TimeSpan.FromSeconds(args.TimeoutSeconds);
            return Channel.PublishPackage(args);
        }

        public Task<string> GetUserAuthenticationToken(Message message = null, CancellationToken ct = default) => Channel.GetUserAuthenticationToken(message, ct);
        public Task<string> GetAccessToken(GetAccessTokenArgs args) => Channel.GetAccessToken(args);
        public Task<string> GetResourceUrl(GetResourceUrlArgs args) => Channel.GetResourceUrl(args);

        public Task<bool> SubscribeToEvents(Message message = null) => Channel.SubscribeToEvents(message);
        public Task<JobData> StartAgentJob(StartJobParameters parameters, CancellationToken ct = default) => Channel.StartAgentJob(parameters, ct);
        public Task<bool> StopJob(StopJobParameters parameters, CancellationToken ct = default) => Channel.StopJob(parameters, ct);
        public Task PauseJob(PauseJobParameters parameters, CancellationToken ct = default) => Channel.PauseJob(parameters, ct);
        public Task ResumeJob(ResumeJobParameters parameters, CancellationToken ct = default) => Channel.ResumeJob(parameters, ct);
        public Task<IReadOnlyCollection<LocalProcessInformation>> GetAvailableProcesses(GetProcessesParameters parameters, CancellationToken ct = default) => Channel.GetAvailableProcesses(parameters, ct);
        public Task<bool> InstallProcess(InstallProcessParameters parameters, CancellationToken ct = default) 
        {
            // Overwrites any RequestTimeout the caller set with the configured install-package
            // timeout.
            parameters.RequestTimeout = Communication.Settings.InstallPackageTimeout;
            return Channel.InstallProcess(parameters, ct); 
        }

        public Task<UserStatus> GetUserStatus(Message message = null, CancellationToken ct = default) => Channel.GetUserStatus(message, ct);
        public Task<UserStatus> LogInUser(LogInParameters parameters, CancellationToken ct = default) => Channel.LogInUser(parameters, ct);

        /// <summary>
        /// Starts the host and releases the Process object at once. Disposing it does not stop the
        /// started process, and readiness is detected through the initialized event instead.
        /// </summary>
        private void StartUserService()
        {
            var userService = new Process();
            userService.StartInfo.FileName = ServiceHostPath;
            userService.Start();
            userService.Dispose();
        }

        #region IDisposable

        /// <summary>
        /// Follows the dispose pattern: derived classes override Dispose(bool) to release their own
        /// resources.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit-dispose path does work; the channel is released through an
            // IDisposable cast, which throws InvalidCastException if the channel does not
            // implement it.
            if (!disposing) return;
            ((IDisposable)Channel).Dispose();
        }
        #endregion
    }
}
