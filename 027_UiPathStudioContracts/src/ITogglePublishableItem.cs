/*
 * An ignorable project tree item whose publishable status is read through Status, toggled, or set
 * to a given EditingStatus.
 */
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Studio.Contracts
{
    public interface ITogglePublishableItem : IIgnorableProjectItem, UiPath.Studio.Contracts.Interfaces.ITreeModel<IProjectItem>
    {
        EditingStatus Status
        {
            get;
        }

        void ExecuteTogglePublishable();

        void SetPublishableStatus(EditingStatus status);
    }
}
