namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Interface for querying if a document is temporary.
    /// </summary>
    public interface IQueryTemporaryDocument
    {
        /// <summary>
        /// Check if the document is temporary.
        /// </summary>
        bool IsTemporary { get; }
    }
}
