/*
 * A temporary, persistable document listing DiffFileInfo entries; its document id, files and title
 * can be replaced.
 */
namespace UiPath.Studio.Contracts
{
    public interface IDiffDocument : IDocument, IPersistableItem, IEditTemporaryDocument, IQueryTemporaryDocument
    {
        DiffFileInfo[] Files { get; }
        void SetDocumentId(string documentId);

        void UpdateFiles(DiffFileInfo[] newFiles, string newTitle);
    }
}
