/*
 * Adapts a FrameworkElement to IFrameworkElement by forwarding Loaded and Unloaded subscriptions,
 * giving BehaviorBaseInternal the same event surface it gets for content elements.
 */
using System.Windows;

namespace UiPath.Studio.Shared.Behaviors.Wrappers
{
    public class FrameworkElementWrapper : IFrameworkElement
    {
        private readonly FrameworkElement _frameworkElement;

        public FrameworkElementWrapper(FrameworkElement frameworkElement)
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
