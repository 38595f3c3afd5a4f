using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.Plugin.Workflow.Shared.Project.Interfaces
{
    /// <summary>
    /// The project model of a library project (libraries have no global variables).
    /// </summary>
    public interface ILibraryProjectModel : IWorkflowProjectModel
    {
    }
}
