/*
 * Member-less implementation of the menu item contract, standing for a separator entry.
 */
namespace UiPath.Studio.Shared.ViewModels
{
    public class ContextMenuSeparatorViewModel : IContextMenuItemViewModel
    {
    }
}
