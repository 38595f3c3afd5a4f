namespace UiPath.Service.Api;

/// <summary>
/// Describes the methods that are available for robot clients (Assistant and Studio) for communication with a robot.
/// </summary>
public interface IAttendedOperations
{
    /// <summary>
    /// Returns a list of processes that are available for the user that initiated the request
    /// </summary>
    /// <param name="parameters">Parameters used for querying processes</param>
    /// <param name="ct">Cancellation token</param>
    /// <returns>List of available processes</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    Task<IReadOnlyCollection<LocalProcessInformation>> GetProcesses(GetProcessesParameters parameters, CancellationToken ct = default);

    /// <summary>
    /// Installs a process on robot so that it can be started afterward
    /// </summary>
    /// <param name="parameters">Parameters used for installing a process (e.g. entry point key of the package, package version, feed ID etc.)</param>
    /// <param name="ct">Cancellation token</param>
    /// <returns>Task object.</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    Task<ProjectDetails> InstallProcess(InstallProcessParameters parameters, CancellationToken ct = default);

    /// <summary>
    /// Starts a job on robot
    /// </summary>
    /// <param name="parameters">Parameters used for starting a job (e.g. entry point key of the package, package version, feed ID etc.)</param>
    /// <returns>Job information after job has started</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    Task<JobData> StartJob(StartJobParameters parameters);

    /// <summary>
    /// Sends a command to a job (e.g. kill the job)
    /// </summary>
    /// <param name="parameters">Parameters used for sending a job command (e.g. kill)</param>
    /// <returns>True if command was sent successfully</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in the service or server</exception>
    /// <remarks> The robot will kill the job if it hasn't seen events from it for 2 minutes but sometimes
    /// we need to kill it immediately (e.g. Robot shuts down)</remarks>
    Task<bool> SendJobCommand(JobCommandParameters parameters);

    /// <summary>
    /// Start job from package under temp sub-folder
    /// </summary>
    /// <param name="parameters">Parameters used for starting a job from a package (e.g. package key, package version, package entry point, feed id and feature flags)</param>
    /// <returns>Job information after job has started</returns>
    /// <exception cref="RobotClientMessageException">If an error occurs in robot server</exception>
    Task<JobData> StartPackageJob(StartPackageJobParameters parameters);
}
