/*
 * Contract for creating a performance-testing bootloader workflow and returning the path of the
 * generated file. It takes the project, a project name supplied separately from the project, and
 * the packaged library dependencies.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.ProjectPackager.Performance
{
    public interface IPerformanceTestingWorkflowFactory
    {
        /// <summary>
        /// Creates the project bootloader workflow
        /// </summary>
        /// <param name="project">Project to retrieve details from (ex.: expression language...)</param>
        /// <param name="projectPackages">Project packaged libraries dependency</param>
        /// <returns>Path of the generated performance testing bootloader file</returns>
        string CreatePerformanceTestingBootloader(IWorkflowProject project, string projectName,
                                                  IEnumerable<ProjectPackage> projectPackages);
    }
}
