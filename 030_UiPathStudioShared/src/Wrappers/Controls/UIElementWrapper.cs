/*
 * Exposes a WPF element's PreviewKeyDown event through IUIElementWrapper.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace UiPath.Studio.Shared.Wrappers.Controls
{
    [ExcludeFromCodeCoverage]
    public class UIElementWrapper : IUIElementWrapper
    {
        /// <summary>
        /// Factory signature that builds a wrapper for a given element.
        /// </summary>
        public delegate IUIElementWrapper Factory(UIElement uiElement);

        private readonly UIElement _uiElement;

        public UIElementWrapper(UIElement uiElement)
        {
            _uiElement = uiElement;
        }

        /// <summary>
        /// Subscriptions go straight to the element's own event.
        /// </summary>
        public event KeyEventHandler PreviewKeyDown
        {
            add => _uiElement.PreviewKeyDown += value;
            remove => _uiElement.PreviewKeyDown -= value;
        }
    }
}
