/*
 * Describes the outcome of restoring a workflow project's packages and the service contract that
 * produces it. The result holds the restored assemblies, the packages with their dependency
 * details, a success flag, the unresolved names and the destination folder. It converts implicitly
 * to InstallPackagesResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json.Linq;
using NuGet.Configuration;
using UiPath.NuGet;
using UiPath.Studio.Workflow.Shared.Project;

namespace UiPath.Studio.Workflow.Shared.Interfaces
{
	public struct ProjectRestoreResult
	{
		public IReadOnlyCollection<string> Assemblies { get; init; }
		public IReadOnlyCollection<ExtendedPackage> Packages { get; init; }
		public bool Success { get; init; }
		public IEnumerable<string> Unresolved { get; init; }
		public string DestinationFolder { get; init;  }


		/// <summary>
		/// Packages must not be null here, since Select runs on it. Each ExtendedPackage is reduced
		/// to its Package, and Unresolved is dropped.
		/// </summary>
		public static implicit operator InstallPackagesResult(ProjectRestoreResult restoreResult) => new (
				restoreResult.Assemblies,
				restoreResult.Packages.Select(p => p.Package).ToList().AsReadOnly(),
				restoreResult.DestinationFolder,
				restoreResult.Success);
	}

	public interface IProjectRestoreService
	{
		Task<ProjectRestoreResult> Restore(UiPath.Project.IWorkflowProject project, IEnumerable<PackageSource> sources, CancellationToken cancellationToken);
	}
}
