/*
 * Declares an open document that is also an IPersistableItem: an id, its project root path, dirty,
 * out-of-sync and read-only flags, a StateChanged event, closing and sanitizing, and async
 * accessors for read-only state and id.
 */
namespace UiPath.Studio.Contracts
{
    public interface IDocument : IPersistableItem
    {
        string DocumentId { get; }

        event System.EventHandler StateChanged;

        string ProjectRootPath { get; set; }

        bool IsDirty { get; set; }

        bool IsOutOfSync { get; set; }

        bool IsReadOnly { get; set; }

        bool CanChangeReadOnlyState { get; }

        System.Threading.Tasks.Task MakePermanentlyReadOnly();

        void Close();

        System.Threading.Tasks.Task Sanitize();

        System.Threading.Tasks.Task<bool> GetIsReadOnly();

        System.Threading.Tasks.Task SetIsReadOnly(bool value);

        System.Threading.Tasks.Task<string> GetDocumentIdAsync();
    }
}
