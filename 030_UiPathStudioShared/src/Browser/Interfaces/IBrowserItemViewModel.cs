/*
 * Display name and drawing icon for an item shown in a browser view.
 */
using System.Windows.Media;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Browser.Interfaces
{
    public interface IBrowserItemViewModel
    {
        string DisplayName { get; }
        DrawingImage Icon { get; }
    }
}
