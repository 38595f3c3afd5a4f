namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Provides the save behavior of a document.
    /// </summary>
    public interface IQuerySaveAsBehavior
    {
        /// <summary>
        /// Save behavior of the document.
        /// </summary>
        ISaveAsBehavior SaveAsBehavior { get; }
    }
}
