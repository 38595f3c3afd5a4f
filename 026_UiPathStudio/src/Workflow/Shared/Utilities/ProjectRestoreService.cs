/*
 * Restores a workflow project's NuGet dependencies and returns the outcome as a
 * ProjectRestoreResult. Restore builds an install command from the project's target framework,
 * name, local data directory and dependencies. It runs the command through the inherited
 * InstallCore and forwards the restore's log messages to the optional logger. It then derives
 * packages, assemblies and an id index from the lock file. Begin and finish messages bracket the
 * work, and the finish message is logged even when restore throws.
 */
using System.Diagnostics;
using NuGet.Commands;
using UiPath.Models;
using UiPath.NuGet;
using UiPath.NuGet.UiPathUtils;
using UiPath.Project;
using UiPath.Shared.EnumerableExtensions;
using UiPath.Studio.App.Packages;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using LogEventArgs = UiPath.Studio.Contracts.Logs.LogEventArgs;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.Studio.Workflow.Shared.Utilities;

public sealed class ProjectRestoreService : PackageManager, IProjectRestoreService
{
    private readonly IOutputLoggerService _loggerService;

    /// <summary>
    /// The logger is optional; when it is null, every logging call is skipped.
    /// </summary>
    public ProjectRestoreService(IOutputLoggerService loggerService = null)
    {
        _loggerService = loggerService;
    }

    public async Task<ProjectRestoreResult> Restore(IWorkflowProject project, PackageRestoreContext packageRestoreContext, CancellationToken cancellationToken)
    {
        try
        {
            _loggerService?.Log(new LogEventArgs(DateTime.Now, $"Begin dependencies restore for {project.Name}.", LogLevel.Info));

            // Without a restore context, the explicit source list is empty and configured sources
            // are included.
            var restoreCommand = new ConfigurationInstallPackageCommand(project.TargetFramework, project.Name,
                project.LocalDataDirectory, packageRestoreContext?.Sources ?? Array.Empty<global::NuGet.Configuration.PackageSource>(),
                project.Dependencies, packageRestoreContext?.IncludeConfiguredSources ?? true)
            { CancellationToken = cancellationToken };

            var restoreResult = await InstallCore(restoreCommand);
            restoreResult.LogMessages.ForEach(LogMessage);

            var packages = ExtendedPackagesInfoFactory.GetExtendedPackages(restoreCommand, GetPackages(restoreCommand, restoreResult.LockFile));
            // Packages are grouped by id ignoring case, and only the first package of each group
            // is indexed. For example, "Foo" and "foo" share one entry that points to whichever
            // comes first in packages.
            var indexedPackages = packages.GroupBy(p => p.Package.Id, StringComparer.OrdinalIgnoreCase)
                                          .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

            // Unresolved is filled only on failure; on success it is an empty array.
            return new ProjectRestoreResult
            {
                Assemblies = GetAssemblies(restoreCommand, restoreResult.LockFile),
                Packages = packages,
                IndexedPackages = indexedPackages,
                Success = restoreResult.Success,
                Unresolved = !restoreResult.Success
                    ? restoreResult.GetAllUnresolved()?.Select(d => d.ToString())
                    : Array.Empty<string>(),
                DestinationFolder = restoreCommand.DestinationFolder
            };
        }
        finally
        {
            _loggerService?.Log(new LogEventArgs(DateTime.Now, $"Finished dependencies restore for {project.Name}.", LogLevel.Info));
        }
    }

    private void LogMessage(global::NuGet.ProjectModel.IAssetsLogMessage message)
    {
        // NuGet warning levels map as follows: Severe to Error, Important to Warning, Minimal to
        // Info, and Default or any other level to Trace.
        _loggerService?.Log(new LogEventArgs(DateTime.Now, message.Message, message.WarningLevel switch
        {
            global::NuGet.Common.WarningLevel.Severe => LogLevel.Error,
            global::NuGet.Common.WarningLevel.Important => LogLevel.Warning,
            global::NuGet.Common.WarningLevel.Minimal => LogLevel.Info,
            global::NuGet.Common.WarningLevel.Default => LogLevel.Trace,
            _ => LogLevel.Trace
        }));
    }
}
