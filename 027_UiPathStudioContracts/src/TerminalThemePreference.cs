namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Preference for terminal theme styling
    /// </summary>
    public enum TerminalThemePreference
    {
        /// <summary>
        /// Automatically match Studio's dark/light theme
        /// </summary>
        MatchStudio,

        /// <summary>
        /// Always use light theme for terminal
        /// </summary>
        Light,

        /// <summary>
        /// Always use dark theme for terminal
        /// </summary>
        Dark
    }
}
