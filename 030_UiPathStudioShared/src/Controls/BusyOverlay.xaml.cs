/*
 * Busy overlay whose placeholder can hold one status element at a time: adding shows both the
 * placeholder and the element, and removing hides them and detaches the element.
 */
using System.Windows.Controls;

namespace UiPath.Studio.Shared.Controls
{
    public partial class BusyOverlay : UserControl
    {
        public BusyOverlay()
        {
            InitializeComponent();
        }

        public void AddStatusOverlay(System.Windows.UIElement element)
        {
            BusyOverlayPlaceholder.Visibility = System.Windows.Visibility.Visible;
            BusyOverlayPlaceholder.Child = element;
            element.Visibility = System.Windows.Visibility.Visible;
        }

        public void RemoveStatusOverlay()
        {
            // The placeholder is hidden before the null check, so it is hidden even when no
            // element was added.
            BusyOverlayPlaceholder.Visibility = System.Windows.Visibility.Hidden;
            if (BusyOverlayPlaceholder.Child == null)
            {
                return;
            }
            BusyOverlayPlaceholder.Child.Visibility = System.Windows.Visibility.Hidden;
            BusyOverlayPlaceholder.Child = null;
        }
    }
}
