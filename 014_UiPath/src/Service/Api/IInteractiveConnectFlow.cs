namespace UiPath.Service.Api;

/// <summary>
/// Service that contains methods used by the assistant to do the interactive authentication flow.
/// </summary>
public interface IInteractiveConnectFlow
{
    /// <summary>
    /// Returns true if the robot service is configured to request an interactive login to orchestrator in assistant/studio/rdp
    /// </summary>
    /// <returns>True/false</returns>
    Task<bool> IsEnabled();

    /// <summary>
    /// Returns the configured orchestrator URL
    /// </summary>
    /// <returns>Orchestrator url</returns>
    Task<string> GetDefaultServiceUrl();

    /// <summary>
    /// Returns true if we're supposed to automatically sign in the user if the robot is configured with an interactive connection
    /// </summary>
    /// <returns>True/false</returns>
    Task<bool> GetAutoSignIn();

    Task<bool> GetEnforceDefaultServiceUrl();

    /// <summary>
    /// Makes a sign-in request with the given credentials
    /// </summary>
    /// <param name="parameters">Organization, username and password</param>
    /// <param name="ct">Cancellation token</param>
    /// <returns>Null if sign-in fails</returns>
    /// <remarks> In the case of a successful sign in, the orchestrator token is stored in DPAPI so that it can be refreshed/regenerated when needed. </remarks>
    Task<UserInfo?> SignIn(SignInParameters parameters, CancellationToken ct = default);

    /// <summary>
    /// Gets a list of all tenants that the current user is assigned to
    /// </summary>
    /// <param name="ct">Cancellation token</param>
    /// <returns>List of tenants</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    /// <remarks> Requires the user to be signed in. </remarks>
    Task<IReadOnlyCollection<Tenant>> GetTenants(CancellationToken ct = default);

    /// <summary>
    /// Connects to orchestrator using the selected tenant
    /// </summary>
    /// <param name="tenant">Details of an orchestrator tenant</param>
    /// <param name="ct">Cancellation token</param>
    /// <returns>True if the connection was successful</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    Task<bool> ConnectToOrchestrator(Tenant tenant, CancellationToken ct = default);
}
