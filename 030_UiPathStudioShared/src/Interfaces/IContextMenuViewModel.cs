/*
 * Context menu view model: a hook called as the menu opens, plus its observable list of items.
 */
using System.Collections.ObjectModel;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface IContextMenuViewModel
    {
        bool ContextMenuOpening();

        ObservableCollection<IContextMenuItemViewModel> MenuItems { get; }
    }
}
