namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Editing interface for <see cref="IQuerySaveAsBehavior"/>.
    /// </summary>
    public interface IEditSaveAsBehavior : IQuerySaveAsBehavior
    {
        /// <summary>
        /// Assign save behavior to document.
        /// </summary>
        /// <param name="saveAsBehavior">The save behavior of the document.</param>
        void SetSaveAsBehavior(ISaveAsBehavior saveAsBehavior);
    }
}
