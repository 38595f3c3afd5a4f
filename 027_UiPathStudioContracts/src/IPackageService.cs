/*
 * Manages a project's package dependencies: restoring, repairing the project or one dependency,
 * removing a reference or unused dependencies, and looking up locally available versions. Every
 * async call takes an optional cancellation token defaulting to none, while CanRemoveDependencies
 * answers synchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Utils;

namespace UiPath.Studio.Contracts
{
    public interface IPackageService
    {
        /// <summary>
        /// Returns two package lists, unavailable and missing, as a named tuple; the bool decides
        /// whether target framework tampering is allowed.
        /// </summary>
        Task<(IEnumerable<ProjectPackage> unavailablePackages, IEnumerable<ProjectPackage> missingPackages)> RestoreProjectAsync(IWorkflowProjectModel project, bool allowTargetFrameworkTemper, CancellationToken cancellationToken = default);

        Task RemoveReferenceAsync(string packageName, CancellationToken cancellationToken = default);

        Task RepairProjectAsync(CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns the unused ids paired with a bool in a Tuple; progress can be reported through
        /// an optional tracker that defaults to null.
        /// </summary>
        Task<Tuple<IEnumerable<string>, bool>> GetUnusedDependenciesIds(CancellationToken cancellationToken = default, ProgressTracker progressTracker = null);

        Task<bool> RemoveDependenciesAsync(IEnumerable<string> dependenciesIdsToRemove, CancellationToken cancellationToken = default);
        
        bool CanRemoveDependencies();

        Task RepairDependencyAsync(string packageName, CancellationToken cancellationToken = default);

        Task<IEnumerable<ProjectPackage>> GetLatestLocalVersions(IEnumerable<ProjectPackage> packagesToSearch, CancellationToken cancellationToken = default);
    }
}
