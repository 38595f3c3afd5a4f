/*
 * Project item factory that can also create a file templates item under a parent.
 */
using UiPath.Studio.App.Desktop.ProjectItems.Interfaces;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Project.Interfaces
{
    public interface IWorkflowProjectItemFactory : IProjectItemFactory
    {
        IFileTemplatesProjectItem CreateFileTemplatesProjectItem(IProjectItem parent);
    }
}
