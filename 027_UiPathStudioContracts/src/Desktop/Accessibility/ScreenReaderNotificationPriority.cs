namespace UiPath.Studio.Contracts.Desktop.Accessibility
{
    /// <summary>
    /// Priorities for notifying screen readers of changes.
    /// </summary>
    public enum ScreenReaderNotificationPriority
    {
        /// <summary>
        /// The notification should be spoken before output from other notifications and/or UI events.
        /// </summary>
        Polite,

        /// <summary>
        /// The notification should interrupt whatever is currently being spoken.
        /// </summary>
        Assertive
    }
}
