/*
 * An entry of a context menu: an item with a command (ContextMenuItemViewModel) or a separator.
 */
namespace UiPath.Studio.Shared.ViewModels
{
    public interface IContextMenuItemViewModel
    {
    }
}
