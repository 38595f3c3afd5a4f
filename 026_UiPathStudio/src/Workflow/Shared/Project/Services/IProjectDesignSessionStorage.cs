/*
 * Stores a project design session, which Pop later returns for a given workflow project.
 */
using UiPath.Project;
using UiPath.Studio.Workflow.Shared.Project.Models;

namespace UiPath.Studio.Workflow.Shared.Project.Services;

public interface IProjectDesignSessionStorage
{
    void Set(ProjectDesignSession context);

    ProjectDesignSession Pop(IWorkflowProject project);
}
