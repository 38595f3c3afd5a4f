/*
 * Holds the text of a section header in the settings list. It has nothing to load, so Initialize
 * does nothing. It starts enabled, whereas the toggle switch starts disabled.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.Shared.DashboardControls
{
    public class DashboardSubHeaderViewModel : NotifyPropertyChangedImpl, ISettingViewModel
    {
        private string _text;
        private bool _isEnabled = true;

        public string Text
        {
            get => _text;
            set => SetIfChanged(value, ref _text);
        }

        public void Initialize()
        {
        }

        public Func<Task<bool>> CommitContextAsync { get; set; }

        public int Priority { get; set; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetIfChanged(value, ref _isEnabled);
        }
    }
}
