/*
 * Attached property that, when set to true on a TreeViewItem, scrolls that item into view whenever
 * it becomes selected. The change callback adds or removes a Selected handler, and no other state
 * is kept. Selected is a routed event that bubbles, so an ancestor item that also has the property
 * set receives its descendants' events too. The handler therefore filters on OriginalSource.
 */
using System.Windows;
using System.Windows.Controls;

namespace UiPath.Studio.Shared.Behaviors
{
    public static class TreeViewItemBringIntoViewBehavior
    {
        public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty =
            DependencyProperty.RegisterAttached("IsBroughtIntoViewWhenSelected", typeof(bool),
                typeof(TreeViewItemBringIntoViewBehavior),
                new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));

        public static bool GetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem)
        {
            return (bool)treeViewItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
        }

        public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
        {
            treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
        }

        private static void OnIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Setting the property on any other element type has no effect.
            if (!(depObj is TreeViewItem item))
            {
                return;
            }

            if (!(e.NewValue is bool))
            {
                return;
            }

            // WPF calls the change callback only when the value actually changes, so setting true
            // twice does not add the handler twice.
            if ((bool)e.NewValue)
            {
                item.Selected += OnTreeViewItemSelected;
            }
            else
            {
                item.Selected -= OnTreeViewItemSelected;
            }
        }

        private static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
        {
            // Only react to the Selected event raised by the TreeViewItem
            // whose IsSelected property was modified.  Ignore all ancestors
            // who are merely reporting that a descendant's Selected fired.
            if (sender != e.OriginalSource)
            {
                return;
            }

            if (e.OriginalSource is TreeViewItem item)
            {
                // BringIntoView raises RequestBringIntoView, which an enclosing ScrollViewer
                // handles by scrolling.
                item.BringIntoView();
            }
        }
    }
}
