/*
 * Base classes for WPF interactivity behaviors that run setup and teardown with the associated
 * object's Loaded/Unloaded lifecycle. BehaviorBaseInternal calls Initialize as soon as it is
 * attached. It then alternates between waiting for Loaded and waiting for Unloaded: Unloaded calls
 * Clear, and the next Loaded calls Initialize again. FrameworkElement and FrameworkContentElement
 * share no base type that exposes these events, so the two concrete classes each supply a wrapper
 * that gives a common IFrameworkElement view.
 */
using System.Windows;
using System.Windows.Interactivity;
using UiPath.Studio.Shared.Behaviors.Wrappers;

namespace UiPath.Studio.Shared.Behaviors
{
    public class BehaviorBase<T> : BehaviorBaseInternal<T> where T : FrameworkElement
    {
        protected override IFrameworkElement WrapAssociatedObject()
        {
            return new FrameworkElementWrapper(AssociatedObject);
        }
    }

    public class ContentElementBehaviorBase<T> : BehaviorBaseInternal<T> where T : FrameworkContentElement
    {
        protected override IFrameworkElement WrapAssociatedObject()
        {
            return new FrameworkContentElementWrapper(AssociatedObject);
        }
    }

    public abstract class BehaviorBaseInternal<T> : Behavior<T> where T : DependencyObject
    {
        /// <summary>
        /// Set only by the base Initialize and cleared only by the base Clear, so overrides must
        /// call the base methods or the Loaded handler will wrongly skip or repeat initialization.
        /// </summary>
        private bool _isInitialized;
        private IFrameworkElement _frameworkElement;

        protected abstract IFrameworkElement WrapAssociatedObject();

        protected override void OnAttached()
        {
            base.OnAttached();
            // Initialization runs immediately on attach, so the first Loaded that follows finds
            // the flag set and does not initialize a second time.
            Initialize();
            _frameworkElement = WrapAssociatedObject();
            // Only Loaded is watched at first; Unloaded is subscribed once the element has loaded.
            _frameworkElement.Loaded += AssociatedObjectLoaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            Clear();

            // Both handlers are removed because it is unknown which one is currently subscribed,
            // and removing an absent handler does nothing.
            _frameworkElement.Loaded   -= AssociatedObjectLoaded;
            _frameworkElement.Unloaded -= AssociatedObjectUnloaded;
            _frameworkElement = null;
        }

        private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
            // Swapping the subscriptions makes Loaded and Unloaded strictly alternate, so each
            // Initialize is paired with at most one Clear.
            _frameworkElement.Loaded   -= AssociatedObjectLoaded;
            _frameworkElement.Unloaded += AssociatedObjectUnloaded;

            if (!_isInitialized)
            {
                Initialize();
            }
        }

        private void AssociatedObjectUnloaded(object sender, RoutedEventArgs e)
        {
            _frameworkElement.Unloaded -= AssociatedObjectUnloaded;
            // The behavior stays attached across an unload, so re-subscribing Loaded lets it
            // initialize again if the element is loaded again later.
            _frameworkElement.Loaded   += AssociatedObjectLoaded;

            Clear();
        }

        protected virtual void Initialize()
        {
            _isInitialized = true;
        }

        protected virtual void Clear()
        {
            _isInitialized = false;
        }
    }
}
