/*
 * Opens files, projects and documents from paths or from OpenInformation, creates new projects
 * from templates, closes the current project or all projects, and raises events around opening and
 * closing; most calls are async and several report success as a bool.
 */
using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IOpenCloseCommandsService
    {
        /// <summary>
        /// Fires with the OpenInformation that failed, wrapped in OperationFailedArgs.
        /// </summary>
        event Action<OperationFailedArgs<OpenInformation>> OpenRecentFailed;

        Task<bool> OpenFileExecuteAsync(string initialDirectory = null, IOpenOptions options = null);

        /// <summary>
        /// When the caller names no origin, it defaults to the string "Undefined".
        /// </summary>
        Task OpenPath(string filePath, string origin = "Undefined");

        Task OpenProjectFromPath(string filePath);

        Task OpenProjectWithinSolutionAsync(string filePath);

        Task OpenDocumentFromPath(string filePath);

        Task OpenProjectAsync(OpenInformation openInfo);

        Task<bool> OpenRecentAsync(OpenInformation openInfo);

        Task OpenDocumentAsync(OpenInformation openInfo);

        Task<IProject> CreateNewProjectAsync(IProjectTemplate template);

        Task<IProject> CreateNewProjectFromConfiguredTemplateAsync(IProjectTemplate template);

        /// <summary>
        /// Synchronous, unlike the project creation methods; the destination defaults to null when
        /// omitted.
        /// </summary>
        IProjectTemplate CreateNewProjectTemplate(IProjectTemplate template, string destination = null);

        /// <summary>
        /// Both close calls return a bool and take optional close arguments that default to null.
        /// </summary>
        Task<bool> TryCloseCurrentProject(ApplicationCloseProjectCommandArgs args = null);

        Task<bool> TryCloseAllProjects(ApplicationCloseProjectCommandArgs args = null);

        event EventHandler BeforeTryCloseCurrentProject;

        event EventHandler<ProjectClosedStatusEventArgs> AfterTryCloseCurrentProject;

        event EventHandler<ProjectOpenedEventArgs> AfterOpenProject;

        IProject GetOpenedProject();
    }
}
