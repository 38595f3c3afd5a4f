/*
 * Lets a caller raise project lifecycle notifications (closing, item changed, loaded, dependencies
 * changed) and supply project wrapper data; of the raise calls, only loaded is synchronous.
 */
using System.Threading.Tasks;
namespace UiPath.Studio.Contracts
{
    public interface IEditProjectWrapper
    {
        Task RaiseProjectClosing();

        Task RaiseProjectItemChanged(ProjectItemEventArgs projectItemEventArgs);

        void SetProjectWrapperData(UiPath.Studio.Contracts.Project.ProjectWrapperData data);

        void RaiseProjectLoaded();

        Task RaiseProjectDependenciesChanged();
    }
}
