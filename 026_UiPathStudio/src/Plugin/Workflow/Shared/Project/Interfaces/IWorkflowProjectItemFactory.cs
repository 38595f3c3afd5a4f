/*
 * Extends the project item factory with creation of a file-templates project item placed under a
 * given parent item.
 */
using UiPath.Studio.App.Desktop.ProjectItems.Interfaces;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Plugin.Workflow.Shared.Project.Interfaces
{
    public interface IWorkflowProjectItemFactory : IProjectItemFactory
    {
        IFileTemplatesProjectItem CreateFileTemplatesProjectItem(IProjectItem parent);
    }
}
