/*
 * Dialog view model that wraps a browser view model and refreshes the browser every time the
 * dialog is shown.
 */
using UiPath.Studio.Shared.MVVM.Commands.Interfaces;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Browser.ViewModels
{
    public class BrowserDialogViewModel : DialogViewModelBase
    {
        public BrowserDialogViewModel(BrowserViewModel browserViewModel, ICommandFactory commandFactory) : base(commandFactory)
        {
            Browser = browserViewModel;
        }

        public BrowserViewModel Browser { get; }

        public override void OnShown()
        {
            base.OnShown();
            // Runs after the base handling, so the browser content is reloaded on each showing and
            // not only when the dialog is built.
            Browser.RefreshCommand.Execute();
        }
    }
}
