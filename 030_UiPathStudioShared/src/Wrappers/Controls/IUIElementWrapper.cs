using System.Windows.Input;

namespace UiPath.Studio.Shared.Wrappers.Controls
{
    /// <summary>
    /// Wraps a UI element down to its PreviewKeyDown keyboard event for subscribers.
    /// </summary>
    public interface IUIElementWrapper
    {
        event KeyEventHandler PreviewKeyDown;
    }
}
