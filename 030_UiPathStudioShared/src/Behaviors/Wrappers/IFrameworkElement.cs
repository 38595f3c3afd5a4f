/*
 * Exposes only the Loaded and Unloaded routed events of a WPF element, so code can subscribe
 * through this interface.
 */
using System.Windows;

namespace UiPath.Studio.Shared.Behaviors.Wrappers
{
    public interface IFrameworkElement
    {
        event RoutedEventHandler Loaded;
        event RoutedEventHandler Unloaded;
    }
}
