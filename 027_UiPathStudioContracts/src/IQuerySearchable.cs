namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Interface for implementing a mechanism that says whether to search a document, based on its type.
    /// </summary>
    public interface IQuerySearchable
    {
        /// <summary>
        /// Check if the document can be searched.
        /// </summary>
        bool IsSearchable { get; }
    }
}
