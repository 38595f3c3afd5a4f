/*
 * Bindable state for a dashboard setting edited as a text box with label, description, unit and
 * mask, raising change notifications through SetIfChanged. The caller assigns InitializeCommand
 * and then calls Initialize, which hands the view model to that command. ValidationResult,
 * CommitContextAsync and Priority are also supplied from outside.
 */
using System.Windows.Input;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.Validation;

namespace UiPath.Studio.Shared.DashboardControls
{
    public class DashboardIntTextBoxViewModel : NotifyPropertyChangedImpl, ISettingViewModel
    {
        #region Commands

        private Command<string> _changeValueCommand;

        public Command<string> ChangeValueCommand
        {
            get => _changeValueCommand;
            set => SetIfChanged(value, ref _changeValueCommand);
        }

        #endregion

        #region Properties

        private ValidationResult _validationResult;
        private string _text;
        private string _label;
        private string _description;
        private string _unit;
        private string _mask;
        /// <summary>
        /// Enabled by default until the caller turns it off.
        /// </summary>
        private bool _isEnabled = true;
        private ICommand _initializeCommand;

        public ICommand InitializeCommand
        {
            get => _initializeCommand;
            set => SetIfChanged(value, ref _initializeCommand);
        }

        public ValidationResult ValidationResult
        {
            get => _validationResult;
            // Clearing the field and notifying before the assignment makes SetIfChanged compare
            // against null, so bindings refresh even when an equal result is assigned again.
            // Assigning null leaves the field null after that first notification.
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

        public string Unit
        {
            get => _unit;
            set => SetIfChanged(value, ref _unit);
        }

        public string Mask
        {
            get => _mask;
            set => SetIfChanged(value, ref _mask);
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
        /// InitializeCommand must be assigned first, or this call throws.
        /// </summary>
        public void Initialize()
        {
            InitializeCommand.Execute(this);

        }
    }
}
