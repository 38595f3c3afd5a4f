namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Represents the available Autopilot experience modes.
    /// </summary>
    public enum AutopilotExperience
    {
        /// <summary>
        /// Chat experience in the dockable side panel
        /// </summary>
        Chat = 0,

        /// <summary>
        /// Compact floating panel that appears without dragging
        /// </summary>
        Panel = 1
    }
}
