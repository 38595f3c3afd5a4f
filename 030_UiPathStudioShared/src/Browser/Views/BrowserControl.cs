/*
 * Code-behind for the browser control. A double-click or Enter on an item selects it. A folder
 * item selects itself, and a navigate-up item selects its parent folder.
 */
using System.Windows;
using System.Windows.Input;
using UiPath.Studio.Shared.Browser.ViewModels;

namespace UiPath.Studio.Shared.Browser.Views
{
    public partial class BrowserControl
    {
        public BrowserControl()
        {
            InitializeComponent();
        }

        private void OnDetailsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The double-click is consumed only when the clicked element actually mapped to a
            // folder or a navigate-up item.
            if (SelectFolder(e.OriginalSource))
            {
                e.Handled = true;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Selection runs later on the dispatcher. The Enter key is marked handled at once,
                // even if the source turns out not to be a folder.
                Dispatcher.BeginInvoke(() => SelectFolder(e.OriginalSource));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns true only when the source is a FrameworkElement whose data context is a folder
        /// or a navigate-up item. Any other source returns false.
        /// </summary>
        private bool SelectFolder(object sourceViewElement)
        {
            var dataContext = (sourceViewElement as FrameworkElement)?.DataContext;


            if (dataContext is FolderViewModel folderViewModel)
            {
                folderViewModel.IsSelected = true;
                return true;
            }

            if (dataContext is NavigateUpItem navigateUpItem) 
            {
                navigateUpItem.Parent.IsSelected = true;
                return true;
            }

            return false;
        }
    }
}
