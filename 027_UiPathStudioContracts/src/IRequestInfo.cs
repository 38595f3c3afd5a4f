namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Marks an object which has name and description properties.
    /// </summary>
    /// <seealso cref="UiPath.Studio.Contracts.INamedObject" />
    /// <seealso cref="INamedObject" />
    public interface IRequestInfo
    {
        /// <summary>
        /// Gets the informal name of the object.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description of the object.
        /// </summary>
        string Description { get; }
    }
}
