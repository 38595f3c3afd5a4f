/*
 * Contract for packing a project identified by its path and for restoring a project from restore
 * arguments. Packing accepts optional progress reporting, a log callback, a restore context, a
 * destination folder and a token string.
 */
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.Workflow.Shared.Utilities;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public interface IProjectPackagerService
    {
        Task<PackResult> PackProjectExternal(string projectPath, UpdateProjectVersionEnum updateProjectVersion, PublishSettings publishSettings, IProgress<PackingProgress>? progress = null, Action<LogEventArgs>? logEvent = null, PackageRestoreContext? packageRestoreContext = null, string destinationFolder = null, string? orchestratorToken = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// The cancellation token is required here, unlike in PackProjectExternal, and the result
        /// is a bool.
        /// </summary>
        Task<bool> RestoreProject(RestoreCommandArgs command, CancellationToken ct);
    }
}
