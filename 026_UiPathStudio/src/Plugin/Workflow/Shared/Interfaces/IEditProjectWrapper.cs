/*
 * Declares the calls that raise project lifecycle notifications (closing, item changed, loaded,
 * dependencies changed) and the call that sets the wrapper's project data.
 */
using System.Threading.Tasks;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Plugin.Workflow.Shared.Interfaces
{
    public interface IEditProjectWrapper
    {
        Task RaiseProjectClosing();

        Task RaiseProjectItemChanged(ProjectItemEventArgs projectItemEventArgs);

        void SetProjectWrapperData(ProjectWrapperData data);

        void RaiseProjectLoaded();

        Task RaiseProjectDependenciesChanged();
    }
}
