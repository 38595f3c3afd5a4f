namespace UiPath.Studio.Contracts
{
    public enum TemplateSource
    {
        System,

        /// <summary>
        /// UserLocal
        /// </summary>
        UserLocal,

        /// <summary>
        /// UserPackage
        /// </summary>
        UserPackage
    }
}
