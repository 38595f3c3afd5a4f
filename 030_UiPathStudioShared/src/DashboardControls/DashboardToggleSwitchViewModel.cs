/*
 * Holds the state of one on/off setting: its checked value plus a label, description, visibility
 * and enabled flag. Loading and saving go through commands the owner supplies. Initialize passes
 * this view model to InitializeCommand, and ApplyChanges passes the checked value to
 * ChangeValueCommand. Values round-trip as text through Serialize and TryDeserialize, and
 * ResetToDefault copies DefaultValue into IsChecked.
 */
using System.Globalization;
using System.Windows.Input;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.DashboardControls
{
    public class DashboardToggleSwitchViewModel : NotifyPropertyChangedImpl, IApplicableSettingViewModel, ISettingViewModel,
        IApiControlViewModel<bool>, IResetToDefaultValue, ISerializeInternalValue, IDefaultValue<bool>
    {
        public string CheckedText { get; set; }
        public string UncheckedText { get; set; }
        public bool DefaultValue { get; set; }

        private ICommand _changeValueCommand;
        private ICommand _initializeCommand;
        private bool _isChecked;
        private bool _isEnabled;
        private bool _isVisible = true;
        private string _label;
        private string _description;
        private bool _autoApplyChanges = true;

        public ICommand ChangeValueCommand
        {
            get => _changeValueCommand;
            set => SetIfChanged(value, ref _changeValueCommand);
        }

        public ICommand InitializeCommand
        {
            get => _initializeCommand;
            set => SetIfChanged(value, ref _initializeCommand);
        }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetIfChanged(value, ref _isChecked);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetIfChanged(value, ref _isVisible);
        }

        public Func<Task<bool>> CommitContextAsync { get; set; }

        public int Priority { get; set; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetIfChanged(value, ref _isEnabled);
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

        public void Initialize()
        {
            // InitializeCommand has no default value, so it must be assigned before Initialize
            // runs, or the call throws a NullReferenceException.
            InitializeCommand.Execute(this);
        }

        public void ApplyChanges()
        {
            // With AutoApplyChanges at its default of true, this does nothing. Only when it is
            // false does the current IsChecked go to ChangeValueCommand, which must then be set.
            if (!AutoApplyChanges)
            {
                ChangeValueCommand.Execute(IsChecked);
            }
        }

        public string Serialize()
        {
            // Invariant culture keeps the text as "True" or "False" whatever the UI language, and
            // bool.TryParse reads that back without regard to case.
            return IsChecked.ToString(CultureInfo.InvariantCulture);
        }

        public bool TryDeserialize(string serialized)
        {
            // Text that does not parse, such as "yes" or null, leaves IsChecked unchanged and
            // returns false.
            if (bool.TryParse(serialized, out var result))
            {
                IsChecked = result;
                return true;
            }

            return false;
        }

        public void ResetToDefault()
        {
            IsChecked = DefaultValue;
        }

        public bool AutoApplyChanges
        {
            get => _autoApplyChanges;
            set => SetIfChanged(value, ref _autoApplyChanges);
        }
    }
}
