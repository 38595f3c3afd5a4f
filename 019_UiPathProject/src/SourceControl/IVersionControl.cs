/*
 * Extends the item backend with version-control work: per-item status, fetching the latest
 * version, listing pending changes, and checking them in or undoing them.
 */
using System.Collections.Generic;

// ReSharper disable CheckNamespace
namespace UiPath.Project.SourceControl
    // ReSharper restore CheckNamespace
{
    public interface IVersionControl : ISourceControl
    {
        void Refresh();
        void UpdateConnectionStatus();

        string GetConnectionDetails();
        bool ContainsItem(string path);
        Status GetItemStatus(string path);
        
        bool GetLatest(string path);
        
        IEnumerable<IChange> GetChanges();
        /// <summary>
        /// Takes changes, such as those from GetChanges, and a commit message.
        /// </summary>
        long CheckIn(IEnumerable<IChange> changedItems, string commitMessage);
        bool UndoChanges(IEnumerable<IChange> changedItems);
    }
}
