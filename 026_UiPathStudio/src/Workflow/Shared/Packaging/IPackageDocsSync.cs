/*
 * Contract that runs a docs sync for a project directory and its packages, and can be cancelled.
 */
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Workflow.Shared.Packaging
{
    public interface IPackageDocsSync
    {
        void Execute(string projectDir, IEnumerable<ProjectPackage> packages, CancellationToken cancellationToken = default);
    }
}
