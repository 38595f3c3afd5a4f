namespace UiPath.Studio.Contracts.GettingStarted
{
  public interface IGettingStartedWizard
  {
    /// <summary>
    /// Opens the Getting Started window
    /// </summary>
    void Open();

    /// <summary>
    /// Opens a modal for connecting to Orchestrator
    /// </summary>
    /// <remarks>In case the user is not logged in a sign-in modal will appear first</remarks>
    /// <returns>true if the user connected to Orchestrator successfully, otherwise false</returns>
    bool? ShowConnectToOrchestratorDialog();

    /// <summary>
    /// Shows a modal window allowing the user to choose a method for signing in
    /// </summary>
    /// <param name="showMoreOptions">determines whether the user has an option to go to Orchestrator settings</param>
    /// <returns>true if the user signed in successfully, false if all sign-in options were canceled, otherwise null</returns>
    bool? ShowSignInDialog(bool? showMoreOptions = null);

    /// <summary>
    /// Opens a modal for configuring foundational robot licensing
    /// </summary>
    bool? ShowConfigureLicensingDialog();

    /// <summary>
    /// Shows a modal which guides the user to configure profiles
    /// </summary>
    /// <returns>true if the user configured profiles and enabled automation capabilities, false if all sign-in options were canceled, otherwise null</returns>
    bool? ShowConfigureProfilesDialog();

    /// <summary>
    /// Opens sign-in modal if the user is not logged in
    /// </summary>
    /// <returns>true if the user is logged in, otherwise false</returns>
    bool EnsureUserSignedIn();
  }
}
