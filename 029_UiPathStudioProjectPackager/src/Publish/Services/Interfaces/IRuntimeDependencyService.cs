using System.Collections.Generic;
using System.Linq;
using UiPath.Project;
using UiPath.Studio.Contracts.Project;
using UiPath.NuGet;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Interfaces
{
    /// <summary>
    /// Handles management of project-level and file-level dependencies for a project
    /// </summary>
    public interface IRuntimeDependencyService
    {
        /// <summary>
        /// Creates a project runtime dependency file for a workflow project.
        /// This file will be located in the project root folder, and consists of a replica of the project.json.
        /// It includes all installed packages and their versions.
        /// </summary>
        /// <param name="designPackageRequest">The same request used to pack the project</param>
        /// <param name="runtimePackage">The runtime package created</param>
        void CreateDependencyFile(PackProjectRequest designPackageRequest, Package runtimePackage);

        /// <summary>
        /// Removes the runtime dependency file from a project directory (if any)
        /// </summary>
        /// <param name="directory">The directory path in which the runtime dependency file resides</param>
        void CleanDependencyFile(string directory);

        /// <summary>
        /// Get project dependencies to be saved in runtimeProject.json
        /// We do not want only the dependencies, but all packages.
        /// The output of this method is then used to create the runtime dependency file.
        /// </summary>
        /// <param name="workflowProjectModel"></param>
        /// <returns>List of packages dependencies</returns>
        IEnumerable<Package> GetRuntimeDependencies(IWorkflowProjectModel workflowProjectModel);

        /// <summary>
        /// Filter the provided dependencies by providing the packageNameVersions of the provided packages
        /// </summary>
        /// <param name="dependencies">The dependencies that will be filtered</param>
        /// <param name="allPackages">The packages used to filter</param>
        /// <returns>The filtered depdendencies</returns>
        IEnumerable<Package> GetRuntimeDependencies(IEnumerable<ProjectPackage> dependencies, IEnumerable<ProjectPackage> allPackages);
    }
}
