using UiPath.Models;

namespace UiPath.Service.Api;

public interface IStudioOperations : IStudioAgentOperations
{
    /// <exception cref="IpcException">May throw an exception from the underlying FileVersionInfo.GetVersionInfo.</exception>
    Task<string> GetRobotVersion();

    /// <returns>If the process is available, it returns the process and null otherwise.</returns>
    Task<PublishedProcess> GetProcessForCommandLine(GetProcessForCommandLineArgs args);

    Task<bool> InstallProcessFromCommandLine(InstallProcessFromCommandLineArgs args);

    Task<bool> ConnectToAttendedService();

    /// <summary>
    /// Despite receiving a time period (as integer), the semantics of the parameter are "keep X latest versions". Will perform cache cleanup based on:
    ///  - non-root packages
    ///  - latest versions for either root or non-root packages
    ///    - latest versions for root packages are needed in order to return the usedby information
    /// </summary>
    /// <param name="period">How many latest versions to keep, for all types of packages (root or non-root), apart from pinned ones. Only remove files that were last access at least X days ago.</param>
    /// <param name="allowUnsafe">If false, can be safely executed. Should not give exception - only telemetry in such scenario.</param>
    Task<CleanNuGetCacheResult> CleanNuGetCache(int period, bool allowUnsafe = false, CancellationToken ct = default, UiPath.Ipc.Message? message = null);
}
