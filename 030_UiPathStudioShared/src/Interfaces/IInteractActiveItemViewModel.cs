/*
 * Actions a view model performs on an item: execute, delete, rename and show help.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface IInteractActiveItemViewModel
    {
        void ExecuteItem(object item);

        void DeleteItem(object item);

        void RenameItem(object item);

        void DisplayHelpForItem(object item);
    }
}
