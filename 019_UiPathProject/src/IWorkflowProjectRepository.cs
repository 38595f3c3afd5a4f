using System.Threading.Tasks;

namespace UiPath.Project
{
    public interface IWorkflowProjectRepository : IReadWorkflowProject
    {
        /// <summary>
        /// Check if a project exists at the specified path. If there is not project file
        /// searches the parent folders if recursive search is enabled.
        /// </summary>
        /// <param name="startPath">The path to search for the project file.</param>
        /// <param name="searchRecursively">Search for project file in parent folder until on is fount.</param>
        /// <returns>Project file path if there is a project file, false otherwise.</returns>
        string LookupProjectFile(string startPath, bool searchRecursively);

        WorkflowProject OpenProjectFromText(string projectContent, string projectPath, bool ignoreOutputType = true);

        /// <summary>
        /// Creates a project document from a project file.
        /// </summary>
        /// <param name="projectPath">The path of the project file</param>
        /// <returns>A Project representation</returns>
        IWorkflowProject OpenProjectFromPath(string projectPath);
        WorkflowProject OpenProjectFromText(IWorkflowProject project, System.Collections.Generic.IEnumerable<NuGet.Package> runtimePackages, bool ignoreOutputType);

        /// <summary>
        /// Save the current project
        /// </summary>
        /// <param name="project">Updated project to save</param>
        /// <param name="path">The path where the project should be saved</param>
        void Save(IWorkflowProject project, string path = null);

        /// <summary>
        /// Save design.json file for a workflow project and set the updated design data object in the provided IWorkflowProject instance
        /// </summary>
        /// <param name="designData">The design data to be written</param>
        /// <param name="projectFilePath">Path to the project.json file location</param>
        void SaveDesignData(IWorkflowProjectDesignData designData, string projectFilePath = null);

        /// <summary>
        /// Generates a new project json based on the project type
        /// </summary>
        /// <param name="args">The base project used to generate the new one</param>
        /// <param name="cancellationToken">Used for aborting the async operation</param>
        /// <returns></returns>
        Task<WorkflowProject> CreateNewJson(CreateNewJsonArgs args, System.Threading.CancellationToken cancellationToken = default);
        WorkflowProject CreateNewProject(CreateNewJsonArgs args, string projectName, string projectFilePath);
    }
}
