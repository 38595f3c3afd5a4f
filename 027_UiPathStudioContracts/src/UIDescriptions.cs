/*
 * Describes UI controls as bindable data rather than visuals. ControlDescription holds the shared
 * label, tooltip, icon and enabled, visible and focusable flags, and ActionControlDescription adds
 * a command with its parameter. Sealed subclasses mark concrete kinds such as buttons, menus,
 * tabs, checkboxes and dashboard parts. Each instance gets a key at construction, and equality and
 * hashing use only that key, so descriptions with identical properties but different keys are
 * distinct. Setters notify property changes so bound views update.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.Contracts
{
    public abstract class ControlDescription
        : NotifyPropertyChangedImpl
    {
        #region Fields

        private DrawingBrush _iconBrush;
        private bool _useTwoColorIcon;
        private string _label;
        private string _tooltip;
        /// <summary>
        /// Enabled, visible and focusable start true, so a new description is usable until a setter
        /// says otherwise.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isVisible = true;
        private bool _focusable = true;

        #endregion Fields

        #region Constructors

        public ControlDescription()
        {
            // The key is fixed for the instance's lifetime since Key has no setter, which keeps
            // the hash code stable while the description sits in a set or dictionary.
            this.Key = KnownUIElements.GenerateNewElementKey();
        }

        #endregion Constructors

        #region Properties

        public DrawingBrush IconBrush
        {
            get { return _iconBrush; }
            set
            {
                // This setter notifies on every assignment, even when the value is unchanged.
                _iconBrush = value;
                OnPropertyChanged(nameof(IconBrush));
            }
        }

        public bool UseTwoColorIcon
        {
            get { return _useTwoColorIcon; }
            set
            {
                _useTwoColorIcon = value;
                OnPropertyChanged(nameof(UseTwoColorIcon));
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public bool Focusable
        {
            get { return _focusable; }
            set
            {
                // Unlike the other setters, goes through the base's SetIfChanged helper, which
                // receives the field by reference.
                SetIfChanged(value, ref _focusable);
            }
        }

        public string Key { get; }

        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set
            {
                _tooltip = value;
                OnPropertyChanged(nameof(Tooltip));
            }
        }

        /// <summary>
        /// Untyped slot for caller data; it raises no notification and plays no part in equality.
        /// </summary>
        public object Tag { get; set; }

        public override bool Equals(object obj)
        {
            // Null, or any object that isn't a ControlDescription, yields false; the concrete
            // subclass is not compared, only the key.
            var descr = obj as ControlDescription;
            return descr != null
                && this.Key == descr.Key;
        }

        public override int GetHashCode()
        {
            // Hashes only the key, matching Equals; the constant merely offsets the string hash.
            return -401120461 + EqualityComparer<string>.Default.GetHashCode(this.Key);
        }

        #endregion Properties
    }

    /// <summary>
    /// Adds a bindable command and its parameter; both setters notify on every assignment.
    /// </summary>
    public abstract class ActionControlDescription
        : ControlDescription
    {
        #region Fields

        private ICommandBase _command;
        private object _commandParamenter;

        #endregion Fields

        #region Properties

        public ICommandBase Command
        {
            get { return _command; }
            set
            {
                _command = value;
                OnPropertyChanged(nameof(Command));
            }
        }

        public object CommandParameter
        {
            get { return _commandParamenter; }
            set
            {
                _commandParamenter = value;
                OnPropertyChanged(nameof(CommandParameter));
            }
        }

        #endregion Properties
    }

    public sealed class ButtonDescription
        : ActionControlDescription
    {
        #region Constructors

        public ButtonDescription()
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// Menu container kind; unlike nested items it carries no command.
    /// </summary>
    public sealed class MenuDescription
        : ControlDescription
    {
        #region Constructors

        public MenuDescription()
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// A menu entry that can hold children, act as a separator, and run a command when its submenu
    /// opens.
    /// </summary>
    public sealed class NestedMenuItem
        : ActionControlDescription
    {
        #region Constructors

        public NestedMenuItem()
        {
        }

        #endregion Constructors

        #region Fields

        private bool _isSubmenuOpen;

        #endregion Fields

        public ICommand SubmenuOpenedCommand { get; set; }

        /// <summary>
        /// Gets a value indicating whether the submenu is open
        /// </summary>
        /// <remarks>Checking for null is needed for databinding</remarks>
        public bool IsSubmenuOpen
        {
            get
            {
                return _isSubmenuOpen;
            }
            set
            {
                // Returning early on an unchanged value keeps a repeated true from re-running the
                // opened command.
                if (_isSubmenuOpen == value)
                {
                    return;
                }

                _isSubmenuOpen = value;
                OnPropertyChanged(nameof(IsSubmenuOpen));
                
                // Runs only on the transition to open, and only when the command exists and allows
                // it, passing this item to both CanExecute and Execute; closing never runs it.
                if( _isSubmenuOpen && SubmenuOpenedCommand != null && SubmenuOpenedCommand.CanExecute( this ))
                {
                    SubmenuOpenedCommand.Execute( this );
                }
            }
        }

        public NestedMenuItemType Type { get; set; }

        public bool IsSeparator { get; set; }

        /// <summary>
        /// Child entries for a nested menu; null until a caller assigns it.
        /// </summary>
        public IEnumerable<ActionControlDescription> Children { get; set; }
    }

    public sealed class ButtonWithMenuDescription
        : ActionControlDescription
    {
        #region Constructors

        public ButtonWithMenuDescription()
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// A checkable action control; IsChecked notifies on every set, repeated values included.
    /// </summary>
    public sealed class CheckboxDescription : ActionControlDescription
    {
        #region Fields

        private bool _isChecked;

        #endregion Fields

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }
    }

    /// <summary>
    /// Same checked state as CheckboxDescription, but a separate sealed type.
    /// </summary>
    public sealed class ToggleButtonDescription : ActionControlDescription
    {
        #region Fields

        private bool _isChecked;

        #endregion Fields

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }
    }

    public sealed class TabDescription
        : ControlDescription
    {
        #region Constructors

        public TabDescription()
        {
        }

        #endregion Constructors
    }

    public sealed class GroupDescription
        : ControlDescription
    {
        #region Constructors

        public GroupDescription()
        {
        }

        #endregion Constructors
    }

    public sealed class DashboardPageDescription
        : ControlDescription
    {
        #region Constructors

        public DashboardPageDescription()
        {
        }

        #endregion Constructors
    }

    public sealed class StackPanelDescription
        : ControlDescription
    {
        #region Constructors

        public StackPanelDescription()
        {
        }

        #endregion Constructors
    }

    public sealed class DashboardButtonDescription
        : ActionControlDescription
    {
        #region Constructors

        public DashboardButtonDescription()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Title and Description are plain auto-properties and raise no change notification, unlike
        /// the inherited ones.
        /// </summary>
        public string Title { get; set; }

        public string Description { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Section kind for dashboard pages; adds nothing beyond the base description.
    /// </summary>
    public sealed class DashboardPageSectionDescription : ControlDescription
    {
        #region Constructors

        public DashboardPageSectionDescription()
        {
        }

        #endregion Constructors
    }
}
