/*
 * Bindable state for a dashboard setting that holds a path in a text box, with label, description,
 * dialog title, two caller-supplied commands and a command parameter. Unlike the integer variant,
 * it derives from NotifyDataErrorInfoImpl. Initialize passes the view model to the caller-assigned
 * InitializeCommand.
 */
using System.Windows.Input;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.Validation;

namespace UiPath.Studio.Shared.DashboardControls
{
    public class DashboardPathTextBoxViewModel : NotifyDataErrorInfoImpl, ISettingViewModel
    {
        #region Commands

        private Command<string> _command;
        private Command<string> _showPathCommand;

        #endregion

        #region Properties

        private ICommand _initializeCommand;
        private ValidationResult _validationResult;
        private string _text;
        private string _label;
        private string _description;
        /// <summary>
        /// Enabled by default until the caller turns it off.
        /// </summary>
        private bool _isEnabled = true;
        private object _commandParameter;
        private string _dialogTitle;

        public ICommand InitializeCommand
        {
            get => _initializeCommand;
            set => SetIfChanged(value, ref _initializeCommand);
        }

        /// <summary>
        /// Command and ShowPathCommand are stored as given, and nothing here invokes them, so their
        /// behaviour belongs to whoever assigns them.
        /// </summary>
        public Command<string> Command
        {
            get => _command;
            set => SetIfChanged(value, ref _command);
        }

        public Command<string> ShowPathCommand
        {
            get => _showPathCommand;
            set => SetIfChanged(value, ref _showPathCommand);
        }

        public object CommandParameter
        {
            get => _commandParameter;
            set => SetIfChanged(value, ref _commandParameter);
        }

        public ValidationResult ValidationResult
        {
            get => _validationResult;
            // Clearing the field and notifying first makes SetIfChanged compare against null, so
            // reassigning an equal result still refreshes bindings.
            set
            {
                _validationResult = null;
                OnPropertyChanged(nameof(ValidationResult));
                SetIfChanged(value, ref _validationResult);
            }
        }

        public string Text
        {
            get => _text;
            set => SetIfChanged(value, ref _text);
        }

        public string Label
        {
            get => _label;
            set => SetIfChanged(value, ref _label);
        }

        public string Description
        {
            get => _description;
            set => SetIfChanged(value, ref _description);
        }

        public string DialogTitle
        {
            get => _dialogTitle;
            set => SetIfChanged(value, ref _dialogTitle);
        }

        public Func<Task<bool>> CommitContextAsync { get; set; }

        public int Priority { get; set; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetIfChanged(value, ref _isEnabled);
        }

        #endregion
            
        /// <summary>
        /// Throws if InitializeCommand has not been assigned.
        /// </summary>
        public void Initialize()
        {
            InitializeCommand.Execute(this);
        }
    }
}
