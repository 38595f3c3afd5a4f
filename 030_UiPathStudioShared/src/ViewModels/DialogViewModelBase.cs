using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.BaseClasses;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Shared.LocalizationResources;
using UiPath.Studio.Shared.MVVM.Commands;
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;

namespace UiPath.Studio.Shared.ViewModels
{
    public class DialogViewModelBase : NotifyPropertyChangedImpl, IDialogResult, IResettable
    {
        protected readonly ICommandFactory _commandFactory;

        private bool _isClosing;

        public event System.EventHandler<bool?> OnClose;

        public DialogViewModelBase(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public bool? DialogResult { get; set; }

        public string CancelCaption { get; set; } = strings.Cancel;

        public string OkCommandCaption { get; set; } = strings.OK;

        private Command<object> _okCommand;

        /// <summary>
        /// The caller is responsible for executing his callback to close the dialog box (dialogWindow.Close()).
        /// Our support for this is OnClosing(bool? dialogResult) and RequestClose(bool? dialogResult)
        /// </summary>
        public ICommandBase OkCommand
        {
            get { return _okCommand ?? (_okCommand = _commandFactory.CreateCommand<object>(OkCommand_Execute, OkCommand_CanExecute)); }
        }

        /// <summary>
        /// The caller is responsible for executing his callback to close the dialog box (dialogWindow.Close()).
        /// Our support for this is OnClosing(bool? dialogResult) and RequestClose(bool? dialogResult)
        /// </summary>
        public IAsyncCommand<object> OkCommandAsync
        {
            get { return _okCommandAsync ?? (_okCommandAsync = _commandFactory.CreateTaskCommand<object>(OkCommand_ExecuteAsync, OkCommand_CanExecute)); }
        }

        private TaskCommand<object> _okCommandAsync;

        private string _okCommandTooltip = string.Empty;

        public string OkCommandTooltip
        {
            get { return _okCommandTooltip; }
            set
            {
                _okCommandTooltip = value;
                OnPropertyChanged("OkCommandTooltip");
            }
        }
        public void InvalidateOkCommand()
        {
            var commandInstance = OkCommand as Command<object>;
            commandInstance.RaiseCanExecuteChanged();
        }

        public string Title { get; set; }

        /// <summary>
        /// The caller is responsible for executing his callback to close the dialog box (dialogWindow.Close()).
        /// Our support for this is OnClosing(bool? dialogResult) and RequestClose(bool? dialogResult)
        /// </summary>
        public void OnClosing(bool? dialogResult)
        {
            if (_isClosing)
                return;

            _isClosing = true;

            OnClosingInternal(dialogResult);
        }

        protected virtual bool OkCommand_CanExecute(object parameter)
        {
            OkCommandTooltip = null;

            //no validation at this level
            return true;
        }

        protected virtual void OnClosingInternal(bool? dialogResult)
        {
        }

        public virtual void OnShown()
        {
        }

        /// <summary>
        /// The caller is responsible for executing his callback to close the dialog box (dialogWindow.Close()).
        /// Our support for this is OnClosing(bool? dialogResult) and RequestClose(bool? dialogResult)
        /// </summary>
        protected virtual void OkCommand_Execute(object parameter)
        {
            RequestClose(true);
        }

        protected virtual Task OkCommand_ExecuteAsync(object parameter)
        {
            RequestClose(true);
            return Task.FromResult(true);
        }

        protected void RequestClose(bool? dialogResult)
        {
            DialogResult = dialogResult;

            OnClosing(dialogResult);

            OnClose?.Invoke(this, dialogResult);
        }

        public void Reset()
        {
            DialogResult = null;
            _isClosing = false;
        }
    }
}
