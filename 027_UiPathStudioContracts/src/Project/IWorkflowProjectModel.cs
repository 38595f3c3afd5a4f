using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Utils;

namespace UiPath.Studio.Contracts.Project

{
  public interface IWorkflowProjectModel : IProject, IEditProjectEntryPoints
  {
    /// <summary>
    /// Gets the exception handler project item.
    /// </summary>
    IProjectItem ExceptionHandlerWorkflow { get; }

    void SetExceptionHandler(string location);

    /// <summary>
    /// Gets the output type of the project.
    /// </summary>
    OutputType OutputType { get; }

    /// <summary>
    /// Gets the expression language of the project.
    /// </summary>
    ExpressionLanguage ExpressionLanguage { get; }

    /// <summary>
    /// Gets the project profile.
    /// </summary>
    ProjectProfile ProjectProfile { get; }

    /// <summary>
    /// Gets the Runtime section.
    /// </summary>
    RuntimeOptions RuntimeOptions { get; }

    /// <summary>
    /// Gets the Design section.
    /// </summary>
    DesignOptions DesignOptions { get; }

    IWorkflowProject InternalProject { get; }

    new HashSet<string> IgnoredFiles { get; }

    /// <summary>
    /// Gets the folder whose workflows are searched for local triggers.
    /// </summary>
    string TriggersFolderPath { get; }

    TemplateProjectData TemplateProjectData { get; }
    void SetProjectId(string guid);

    /// <summary>
    /// Returns a value indicating if the model contains any objects.
    /// </summary>
    Task<bool> HasObjects();

    /// <summary>
    /// Retrieves assemblies used by the project.
    /// </summary>
    /// <param name="sources">The sources which should be retrieved.</param>
    /// <returns>The project's assemblies path.</returns>
    IReadOnlyCollection<string> GetAssemblies(AssemblySource sources);

    /// <summary>
    /// Retrieves the relative paths of all workflow files.
    /// </summary>
    IReadOnlyCollection<string> GetAllWorkflowFiles(System.Func<IProjectItem, bool> filter = null);

    IReadOnlyCollection<IWorkflowFileProjectItem> GetAllWorkflowFileItems(System.Func<IProjectItem, bool> filter = null);

    void RemoveWorkflowFilesRecursively(IProjectItem root, IReadOnlyCollection<IProjectItem> workflowFilesToRemove,
      HashSet<IProjectItem> removedWorkflows,
      CancellationToken cancellationToken, ProgressTracker progressTracker = null);
  }

  public interface IWorkflowProjectModelEvents: IWorkflowProjectModel
  {
    event System.Func<Task<bool>> HasObjectsNeeded;
  }
}
