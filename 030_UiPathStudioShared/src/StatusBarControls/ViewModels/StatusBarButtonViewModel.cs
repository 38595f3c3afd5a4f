/*
 * Holds the bindable state of a status bar button: label, tooltip, icon, command and command
 * parameter, plus visibility and enabled flags. An instance can be built empty or filled from an
 * ActionControlDescription. Every property is virtual and stores its value through the base
 * class's SetIfChanged.
 */
using System.Windows.Input;
using System.Windows.Media;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.Shared.StatusBarControls.ViewModels
{
    public class StatusBarButtonViewModel : NotifyPropertyChangedImpl, IStatusBarItemViewModel
    {
        private ICommand _command;
        private object _commandParameter;

        private DrawingBrush _iconBrush;
        private string _label;
        private string _toolTip;

        /// <summary>
        /// Both flags start as true, so a button built with the parameterless constructor is shown
        /// and usable until told otherwise.
        /// </summary>
        private bool _isVisible = true;
        private bool _isEnabled = true;

        public StatusBarButtonViewModel()
        {
        }

        /// <summary>
        /// Values are copied through the property setters rather than straight into the fields, so
        /// an overriding setter in a derived class also receives these initial values. A null
        /// description throws NullReferenceException on the first read.
        /// </summary>
        public StatusBarButtonViewModel(ActionControlDescription actionControlDescription)
        {
            IsVisible = actionControlDescription.IsVisible;
            IsEnabled = actionControlDescription.IsEnabled;
            Command = actionControlDescription.Command;
            CommandParameter = actionControlDescription.CommandParameter;
            IconBrush = actionControlDescription.IconBrush;
            Label = actionControlDescription.Label;
            ToolTip = actionControlDescription.Tooltip;
        }

        public virtual double OrderNumber { get; set; }

        public virtual string ToolTip
        {
            get { return _toolTip; }
            set { SetIfChanged(value, ref _toolTip); }
        }

        public virtual string Label
        {
            get { return _label; }
            set { SetIfChanged(value, ref _label); }
        }

        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetIfChanged(value, ref _isEnabled); }
        }

        public virtual bool IsVisible
        {
            get { return _isVisible; }
            set { SetIfChanged(value, ref _isVisible); }
        }

        public virtual ICommand Command
        {
            get { return _command; }
            set { SetIfChanged(value, ref _command); }
        }

        public virtual object CommandParameter
        {
            get { return _commandParameter; }
            set { SetIfChanged(value, ref _commandParameter); }
        }

        public virtual DrawingBrush IconBrush
        {
            get { return _iconBrush; }
            set { SetIfChanged(value, ref _iconBrush); }
        }

        /// <summary>
        /// These two hooks are empty here and nothing in this class calls them; derived classes may
        /// override them.
        /// </summary>
        public virtual void OnItemRegistered()
        {
        }

        public virtual void OnItemUnregistered()
        {
        }
    }
}
