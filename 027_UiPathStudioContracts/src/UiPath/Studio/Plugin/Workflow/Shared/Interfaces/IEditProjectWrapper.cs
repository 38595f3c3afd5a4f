/*
 * Project wrapper editing members; the Raise members match IProjectWrapper's closing,
 * item-changed, loaded and dependencies-changed events by name and argument type.
 */
using System.Threading.Tasks;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;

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
