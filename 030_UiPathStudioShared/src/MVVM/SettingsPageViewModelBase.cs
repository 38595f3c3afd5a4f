/*
 * Abstract base for settings pages. It combines the settings page contract with property-change
 * support from NotifyPropertyChangedImpl and with WPF's INotifyDataErrorInfo validation. It holds
 * no state or logic: derived pages supply the control, titles, validity and error reporting. Apply
 * returns a Task, so saving can be asynchronous. ErrorsChanged is abstract, so each page declares
 * its own event and must raise it whenever GetErrors results change.
 */
using System.Collections;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Studio.Shared.MVVM
{
    public abstract class SettingsPageViewModelBase : NotifyPropertyChangedImpl, Settings.Interfaces.ISettingsPageViewModel, INotifyDataErrorInfo
    {
        public abstract UserControl Control { get; }
        public abstract bool IsEnabled { get; }
        public abstract bool IsValid { get; }
        public abstract string Title { get; }
        public abstract string Category { get; }
        public abstract string WarningMessage { get; }
        public abstract bool HasErrors { get; }
        public abstract DrawingBrush IconBrush { get; }

        public abstract event System.EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        public abstract Task Apply();
        public abstract IEnumerable GetErrors(string propertyName);
        public abstract bool ShowValidationErrors();
    }
}
