/*
 * Context menu item with a check state. Both setters raise a change notification on every
 * assignment, even when the value is unchanged.
 */
namespace UiPath.Studio.Shared.ViewModels
{
    public class CheckableContextMenuItemViewModel : ContextMenuItemViewModel
    {
        private bool _isChecked;
        private bool _isCheckable;

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// IsCheckable is independent of IsChecked, and neither setter touches the other.
        /// </summary>
        public bool IsCheckable
        {
            get => _isCheckable;
            set
            {
                _isCheckable = value;
                OnPropertyChanged(nameof(IsCheckable));
            }
        }
    }
}
