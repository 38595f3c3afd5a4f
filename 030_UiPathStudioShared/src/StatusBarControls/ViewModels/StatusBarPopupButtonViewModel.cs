/*
 * Adds a popup menu list to the status bar button. The list stays null until a derived class
 * assigns it, since only derived classes can set it, and assignment goes through SetIfChanged like
 * the other button properties.
 */
using System.Collections.ObjectModel;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.StatusBarControls.ViewModels
{
    public class StatusBarPopupButtonViewModel : StatusBarButtonViewModel
    {
        private ObservableCollection<IContextMenuItemViewModel> _menuItems;

        public ObservableCollection<IContextMenuItemViewModel> MenuItems
        {
            get { return _menuItems; }
            protected set { SetIfChanged(value, ref _menuItems); }
        }
    }
}
