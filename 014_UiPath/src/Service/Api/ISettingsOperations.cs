using UiPath.Models;

namespace UiPath.Service.Api;

/// <summary>
/// Service for accessing and/or modifying Robot settings.
/// </summary>
/// <remarks> 
/// Settings are the only service that doesn't require calls to be authorized 
/// because it doesn't include any sensitive methods (like connect or host an RDP session). 
/// The methods in this service can be called by both the assistant or the Robot broker depending on the scenario.
/// </remarks>
public interface ISettingsOperations
{
    /// <summary>
    /// Returns the configured orchestrator URL.
    /// </summary>
    Task<string> GetOrchestratorUrl();

    /// <summary>
    /// Returns the configured service URL.
    /// </summary>
    Task<string> GetServiceUrl();

    /// <summary>
    /// Gets the current Robot log level that selects the type of logged information.
    /// </summary>
    /// <remarks
    /// >All logs with severity greater than or equal to chosen value will be reported. For example, if the log level is set to info, Robot won't report debug messages.
    /// </remarks>
    Task<LogLevel> GetLogLevel();

    /// <summary>
    /// Gets the unencrypted Orchestrator key used to connect robot to Orchestrator.
    /// </summary>
    /// <exception cref="UnauthorizedAccessException">if called by a user who isn't a local admin.</exception>
    Task<string> GetMachineKey(UiPath.Ipc.Message? message = null);

    /// <summary>
    /// Sets the log level that selects the type of logged information.
    /// </summary>
    /// <param name="parameters">Log level that will be active after this call.</param>
    /// <returns>true if the call succeeded, otherwise false.</returns>
    /// <remarks>All logs with severity greater than or equal to chosen value will be reported. For example, if the log level is set to info, Robot won't report debug messages.</remarks>
    Task<bool> SetLogLevel(SetValueParameters<LogLevel> parameters);

    /// <summary>
    /// Checks if the current user has permission to configure a Robot connection to Orchestrator.
    /// </summary>
    /// <returns>True if the user has permission, otherwise false.</returns>
    /// <remarks>Only users in the local Administrators group have this permission</remarks>
    Task<bool> IsCurrentUserAllowedToConnect(UiPath.Ipc.Message? message = null);

    /// <summary>
    /// Connect to orchestrator - works only if the caller is a member of Administrators
    /// </summary>
    /// <param name="parameters">Parameters required for connection (service URL, account logical name and machine key)</param>
    /// <param name="ct">Cancellation token</param>
    /// <returns>True if the attempt was successful, false otherwise</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    Task<bool> ConnectToServer(ConnectToServerParameters parameters, CancellationToken ct = default);

    /// <summary>
    /// Connects to orchestrator using client credentials
    /// </summary>
    /// <param name="parameters">Credentials and orchestrator url</param>
    /// <param name="ct">Cancellation token</param>
    /// <returns>True if the operation was successful</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    Task<bool> ConnectWithClientCredentials(ConnectWithClientCredentialsParameters parameters, CancellationToken ct = default);

    /// <summary>
    /// Disconnects from orchestrator - deletes the orchestratorUrl, accountLogicalName and machineKey from orchestrator.
    /// </summary>
    /// <param name="parameters">Disconnect parameters</param>
    /// <param name="ct">Cancellation token for the API call</param>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    Task<bool> DisconnectFromServer(DisconnectFromServerParameters parameters, CancellationToken ct = default);

    /// <summary>
    /// Gets the value stored in the registry indicating how the robot was installed and connected
    /// if any to an Orchestrator.
    /// </summary>
    Task<ConnectionInfo> GetConnectionInfo(UiPath.Ipc.Message? message = null);

    /// <summary>
    /// Flushes the contents of the RESTImputs and LogMessage queues immediately.
    /// </summary>
    /// <returns>true if the messages have been transmitted successfully, otherwise false.</returns>
    Task<bool> FlushLogs(UiPath.Ipc.Message? message = null, CancellationToken ct = default);

    /// <summary>
    /// Flushes telemetry queues immediately.
    /// </summary>
    Task<bool> FlushTelemetry(UiPath.Ipc.Message? message = null);
}
