using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

namespace UiPath.Studio.Shared.Controls
{
    public abstract class SearchControlEscapeFix
    {
        /// <summary>
        /// On WPF key presses are bubbling up, and at the same time the VS shell intercepts KeyUp (this case)
        /// Solution: For PreviewKeyDown listeners (such as the VS shell), mark the event as handled
        /// </summary>
        public static void ConsumePreviewEscapeKeyDown(DockSite dockSite)
        {
            dockSite.PreviewKeyDown += (s, ev) =>
            {
                if (ev.Key == Key.Escape)
                {
                    ev.Handled = true;
                }
            };
        }

        /// <summary>
        /// Clears the search box text when Escape is released.
        /// </summary>
        public static void SearchTextBox_PreviewKeyUp(object sender, KeyEventArgs ev)
        {
            if (ev.Key == Key.Escape)
            {
                var textBox = sender as TextBox;
                if (textBox != null)
                {
                    textBox.Text = string.Empty;
                }
            }
        }
    }
}
