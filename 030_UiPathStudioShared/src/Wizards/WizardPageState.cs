namespace UiPath.Studio.Shared.Wizards
{
    /// <summary>
    /// Wizard page progress: unmodified, incomplete, or complete.
    /// </summary>
    public enum WizardPageState
    {
        Unmodified,

        Incomplete,

        Complete
    }
}
