/*
 * Maps a wizard page state to the icon string that step pages store in IconUri. The three known
 * states each have their own string.
 */
namespace UiPath.Studio.Shared.Wizards
{
    public static class WizardPageStateIcons
    {
        private const string CompletedIconUri = "WizardPageCompletedIcon";
        private const string IncompleteIconUri = "WizardPageIncompleteIcon";
        private const string UnmodifiedIconUri = "WizardPageUnmodifiedIcon";

        public static string ToIconUri(this WizardPageState wizardPageState)
        {
            switch (wizardPageState)
            {
                case WizardPageState.Unmodified:
                    return UnmodifiedIconUri;
                case WizardPageState.Incomplete:
                    return IncompleteIconUri;
                case WizardPageState.Complete:
                    return CompletedIconUri;
            }

            // Any other enum value gives a null icon.
            return null;
        }
    }
}
