/*
 * Forces a re-render by briefly setting an attached bool property that affects rendering and
 * inherits down the element tree. This invalidates rendering on the element and on the descendants
 * that inherit it. The idle variant waits until the application is idle and the element's next
 * layout update has happened.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace UiPath.Studio.Shared
{

    public class UIElementAttachedProperties
    {
        public static readonly DependencyProperty InvalidateRerenderProperty =
            DependencyProperty.RegisterAttached("InvalidateRerender", typeof(bool), typeof(UIElementAttachedProperties),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
    }

    public static class UIElementExtensions
    {
        public static void InvalidateRender(this UIElement element)
        {
            // The value is set and then cleared at once. Both changes count, and no local value is
            // left behind.
            element.SetValue(UIElementAttachedProperties.InvalidateRerenderProperty, true);
            element.ClearValue(UIElementAttachedProperties.InvalidateRerenderProperty);
        }

        public static void InvalidateRenderWhenApplicationIsIdle(this UIElement element)
        {
            // A null element queues nothing. Visibility is checked when the queued work runs, not
            // when it is queued.
            element?.Dispatcher.BeginInvoke(() =>
            {
                if (element.Visibility != Visibility.Visible)
                    return;

                // Declared first so the handler can remove itself, which makes it run only once.
                EventHandler layoutUpdated = null;
                layoutUpdated = (sender, e) =>
                {
                    element.LayoutUpdated -= layoutUpdated;
                    InvalidateRender(element);
                };

                element.LayoutUpdated += layoutUpdated;
                element.InvalidateVisual();
            }, DispatcherPriority.ApplicationIdle);
        }
    }
}
