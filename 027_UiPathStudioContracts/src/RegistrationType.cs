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
        Transient,

        // Older names that callers still use: the service locator treats SingleInstance as Singleton
        // and the others as a new instance per resolution.
        SingleInstance = Singleton,
        Instance = Transient,
        OncePerRequest = Transient
    }
}
