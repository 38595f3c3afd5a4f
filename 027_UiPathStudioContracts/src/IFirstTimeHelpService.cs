/*
 * Per feature key, decides whether first-time help shows, hides it, and builds hide and link
 * commands and a help view model.
 */
using System.Windows.Input;

namespace UiPath.Studio.Contracts
{
    public interface IFirstTimeHelpService
    {
        bool ShouldShowHelp(string featureKey);

        void HideFirstTimeHelp(string featureKey);

        ICommand GetHideCommand(string featureKey);

        ICommand GetGoToLinkCommand(string featureKey, string urlDefinition);

        FirstTimeHelpViewModel GetFirstTimeHelpViewModel(string featureKey, string urlDefinition = null);

        bool ShowGettingStartedExperience();
    }
}
