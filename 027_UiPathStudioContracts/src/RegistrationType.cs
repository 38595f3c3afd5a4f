namespace UiPath.Studio.Contracts
{
    public enum RegistrationType
    {
        /// <summary>
        /// A single instance of the object is created and returned on resolution.
        /// </summary>
        Singleton,

        /// <summary>
        /// Every time the object is requested, a different instance is created.
        /// </summary>
        Transient
    }
}
