namespace UiPath.Studio.Contracts
{
    public enum ThemeTypes
    {
        /// <summary>
        /// Light
        /// </summary>
        Light,

        /// <summary>
        /// Dark
        /// </summary>
        Dark,

        /// <summary>
        /// HighContrast
        /// </summary>
        HighContrast
    }
}
