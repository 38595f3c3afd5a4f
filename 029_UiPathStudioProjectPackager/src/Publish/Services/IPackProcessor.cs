/*
 * Contract for the packing stage. A processor receives a project model, sets up from that model
 * and the publish settings to obtain a workflow project, and creates the package with optional
 * progress reporting and cancellation. Cleanup and HandleErrorOrCancel are separate calls for
 * finishing normally and after a failure or cancellation, and ExcludeFromCompilation lists paths
 * kept out of compilation.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using System.IO.Abstractions;
using UiPath.Studio.ProjectPackager.Packager.Models;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public interface IPackProcessor
    {
        void SetProjectModel(IWorkflowProjectModel projectModel);

        Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings);

        Task<PackResult> CreatePackage(IProgress<PackingProgress>? progress, CancellationToken cancellationToken);

        void Cleanup();

        void HandleErrorOrCancel();

        IEnumerable<string> ExcludeFromCompilation { get; }
    }
}
