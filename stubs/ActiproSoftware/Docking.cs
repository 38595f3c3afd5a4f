// Stand-in for the control suite's docking windows (ActiproSoftware.Windows.Controls.Docking).
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking
{
    /// <summary>The root of a docking layout: holds the tool windows.</summary>
    public class DockSite : ItemsControl
    {
    }

    /// <summary>The host a docked window sits in.</summary>
    public class DockHost : ContentControl
    {
    }

    public class ToolWindow : ContentControl
    {
        public DockSite DockSite => FindAncestor<DockSite>();

        public DockHost DockHost => FindAncestor<DockHost>();

        /// <summary>Shows the window and, when asked, gives it the keyboard focus.</summary>
        public void Activate(bool focus)
        {
            Visibility = Visibility.Visible;
            if (focus)
            {
                Focus();
            }
        }

        private T FindAncestor<T>() where T : DependencyObject
        {
            DependencyObject current = this;
            while (current != null && current is not T)
            {
                current = LogicalTreeHelper.GetParent(current) ?? System.Windows.Media.VisualTreeHelper.GetParent(current);
            }
            return (T)current;
        }
    }
}
