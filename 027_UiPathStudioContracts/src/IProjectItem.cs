using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.Contracts
{
    public interface IProjectItem : ITreeModel<IProjectItem>
    {
        bool CanModify { get; }

        string Location { get; }

        double OrderNumber { get; }

        string IconUri { get; }

        string ToolTip { get; set; }

        ProjectItemType ProjectItemType { get; }

        /// <summary>
        /// Tries to remove an item from the project. User gets a confirmation prompt.
        /// </summary>
        /// <param name="child">Item to delete.</param>
        /// <param name="refresh">Whether to refresh the TreeControl containing the item.</param>
        /// <returns>Wether the removal was successful. This is false if the user cancels the operation.</returns>
        bool Delete(IProjectItem child, bool refresh = false);

        bool IsValid { get; set; }

        bool CanSetAsMain { get; }

        string ProjectItemId { get; }

        /// <summary>
        /// Tries to rename an item from the project. User gets a confirmation prompt.
        /// </summary>
        /// <param name="newName">The new desired name of the Item.</param>
        /// <returns>Wether the item was renamed succesfully. This is false if the user cancels the operation.</returns>
        System.Threading.Tasks.Task<bool> Rename(string newName);

        /// <summary>Whether the item is a test case of the project; an item that says nothing is not.</summary>
        bool IsTestCase => false;
    }
}
