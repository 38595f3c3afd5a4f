namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Redirection target for an opened item.
    /// </summary>
    public interface IFactoryOpenRedirect
    {
        /// <summary>
        /// File path to be redirected to.
        /// </summary>
        string Path { get; }
    }
}
