using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Project.Interfaces
{
    /// <summary>
    /// A folder node of the project tree, from which children are deleted.
    /// </summary>
    public interface IFolderProjectItem : IProjectItem
    {
    }

    /// <summary>
    /// A folder node that holds workflow files.
    /// </summary>
    public interface IWorkflowFolderProjectItem : IFolderProjectItem
    {
    }
}
