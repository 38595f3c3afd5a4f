/*
 * Adapts a FrameworkContentElement to IFrameworkElement by forwarding subscriptions to its Loaded
 * and Unloaded events, so BehaviorBaseInternal can treat content elements like FrameworkElements.
 */
using System.Windows;

namespace UiPath.Studio.Shared.Behaviors.Wrappers
{
    public class FrameworkContentElementWrapper : IFrameworkElement
    {
        private readonly FrameworkContentElement _frameworkElement;

        public FrameworkContentElementWrapper(FrameworkContentElement frameworkElement)
        {
            _frameworkElement = frameworkElement;
        }

        public event RoutedEventHandler Loaded
        {
            // Handlers go straight to the element; the wrapper keeps no handler list of its own.
            add => _frameworkElement.Loaded += value;

            remove => _frameworkElement.Loaded -= value;
        }

        public event RoutedEventHandler Unloaded
        {
            add => _frameworkElement.Unloaded += value;

            remove => _frameworkElement.Unloaded -= value;
        }
    }
}
