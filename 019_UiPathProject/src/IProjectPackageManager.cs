/*
 * Declares the packaging contract for a workflow project. Packages can be built from separate
 * arguments or from a single request object. Resource and source paths can be listed separately,
 * and together they cover the whole project. The mandatory NuGet file groups can also be
 * retrieved. Exclusion lists are relative to the project root. The optional parameters default to
 * null or false, so callers may leave them out.
 */
using System.Collections.Generic;

namespace UiPath.Project
{
    public interface IProjectPackageManager
    {
        /// <summary>
        /// Creates a package from the specified Project in the given folder
        /// </summary>
        BuildPackageResult BuildPackage(IWorkflowProject project, string destinationFolder, string releaseNotes = null, string packageName = null, string author = null);

        /// <summary>
        /// Creates a package from the specified Project in the given folder
        /// </summary>
        BuildPackageResult BuildPackage(PackProjectRequest request);
  
        /// <summary>
        /// Gets the resource files for a project
        /// </summary>
        /// <param name="exclude">Files to exclude (relative to project root)</param>
        IEnumerable<string> GetResourceFiles(IWorkflowProject project, IEnumerable<string> exclude = null);

        /// <summary>
        /// Gets the resource files (full path) for a project
        /// </summary>
        /// <param name="exclude">Files to exclude (relative to project root)</param>
        IEnumerable<string> GetResourceFilesFullPaths(IWorkflowProject project, IEnumerable<string> exclude = null);

        /// <summary>
        /// Get the source file paths for a project (to be used with getresourcefiles to build the project entirely)
        /// </summary>
        /// <param name="exclude">Files to exclude (relative to project root)</param>
        IEnumerable<string> GetSourceFilePaths(IWorkflowProject project, IEnumerable<string> exclude = null);

        /// <summary>
        /// Get the mandatory nuget file groups for a project
        /// </summary>
        /// <param name="exclude">Files to exclude (relative to project root)</param>
        /// <param name="excludeNonHidden">Exclude non hidden files (e.g: .project.json - SDK info)</param>
        /// <param name="forceInclude">file to force include</param>
        IReadOnlyCollection<NugetFileGroup> GetMandatoryFileGroups(IWorkflowProject workflowProject, IEnumerable<string> exclude = null, bool excludeNonHidden = false, IEnumerable<string> forceInclude = null);
    }
}
