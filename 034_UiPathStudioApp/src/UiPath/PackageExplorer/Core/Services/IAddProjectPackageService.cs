/*
 * Checks whether new project packages need installing, and installs them asynchronously with a
 * cancellation token source, returning packages.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.PackageExplorer.Core.Services
{
    public interface IAddProjectPackageService
    {
        bool NeedsInstalling(IEnumerable<ProjectPackage> newPackages);

        Task<IEnumerable<ProjectPackage>> InstallAsync(IEnumerable<ProjectPackage> newPackages, CancellationTokenSource cts);
    }
}
