namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Interface for querying if a document is standalone.
    /// </summary>
    public interface IQueryStandaloneDocument
    {
        /// <summary>
        /// Check if the document is standalone.
        /// </summary>
        bool IsStandalone { get; }
    }
}
