/*
 * Bindable context menu entry with header, tooltip, command, parameter, icon, visibility and
 * enablement, each raising a change notification on every set. It can be filled from an
 * ActionControlDescription and nests child entries through SubMenuItems.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;
using System.Windows.Media;

namespace UiPath.Studio.Shared.ViewModels
{
    public class ContextMenuItemViewModel : NotifyPropertyChangedImpl, IContextMenuItemViewModel
    {
        private string _header;
        private string _tooltip;
        private ICommand _command;
        private object _commandParameter;
        private DrawingImage _icon;
        /// <summary>
        /// New items are visible and enabled until told otherwise.
        /// </summary>
        private bool _isVisible = true;
        private bool _isEnabled = true;

        public ContextMenuItemViewModel()
        {
        }

        /// <summary>
        /// Copies each action field through the property setters, so each one raises its
        /// notification. A null action throws on the first read.
        /// </summary>
        public ContextMenuItemViewModel(ActionControlDescription action)
        {
            IsEnabled = action.IsEnabled;
            IsVisible = action.IsVisible;
            Header = action.Label;
            Tooltip = action.Tooltip;
            Command = action.Command;
            CommandParameter = action.CommandParameter;

            // A missing brush, or a brush without a drawing, leaves Icon null.
            var drawing = action.IconBrush?.Drawing;
            if (drawing != null)
            {
                // Icon holds an image rather than a brush, so the brush's drawing is wrapped in a
                // new DrawingImage.
                Icon = new DrawingImage(drawing);
            }
        }

        public ICommand Command
        {
            get => _command;
            // These setters notify even when the value is unchanged.
            set
            {
                _command = value;
                OnPropertyChanged(nameof(Command));
            }
        }

        public object CommandParameter
        {
            get => _commandParameter;
            set
            {
                _commandParameter = value;
                OnPropertyChanged(nameof(CommandParameter));
            }
        }

        public string Header
        {
            get => _header;
            set
            {
                _header = value;
                OnPropertyChanged(nameof(Header));
            }
        }

        public string Tooltip
        {
            get => _tooltip;
            set
            {
                _tooltip = value;
                OnPropertyChanged(nameof(Tooltip));
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public DrawingImage Icon
        {
            get => _icon;
            set
            {
                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>
        /// Plain auto-property that starts null. Replacing the collection raises no notification.
        /// </summary>
        public ObservableCollection<IContextMenuItemViewModel> SubMenuItems { get; set; }
    }
}
