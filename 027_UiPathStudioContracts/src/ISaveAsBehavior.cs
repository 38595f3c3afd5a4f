namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// Interface for items that have a custom initial path for the Save As dialog
    /// </summary>
    public interface ISaveAsBehavior
    {
        /// <summary>
        /// Initial path for the Save As dialog
        /// </summary>
        string SaveAsInitialPath { get; }

        /// <summary>
        /// Occurs after Save As is executed
        /// </summary>
        void OnSaveAsExecuted(IDocument document);
    }
}
