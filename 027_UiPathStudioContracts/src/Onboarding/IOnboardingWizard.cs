namespace UiPath.Studio.Contracts.Onboarding
{
    /// <summary>
    /// Contract for the first-run setup wizard. Each Show method returns a nullable bool, so
    /// callers must handle true, false and null separately.
    /// </summary>
    public interface IOnboardingWizard
    {
        /// <summary>
        /// Opens the wizard.
        /// </summary>
        void Open();

        /// <summary>
        /// Shows the licensing dialog.
        /// </summary>
        bool? ShowConfigureLicensingDialog();

        /// <summary>
        /// Shows the user profile dialog.
        /// </summary>
        bool? ShowConfigureProfilesDialog();

        /// <summary>
        /// Shows the connect to Orchestrator dialog.
        /// </summary>
        bool? ShowConnectToOrchestrator();
    }
}
