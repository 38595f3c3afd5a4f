/*
 * Folder in the browser tree that keeps file and folder children together in one list. Generic
 * tree code reaches it through ITreeModel and sees only the folder children.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.Shared.Browser.Models
{
    public class FolderItem : BrowserItem, ITreeModel<FolderItem>
    {
        public List<BrowserItem> Children { get; } = new List<BrowserItem>();

        public FolderItem(string name, string path, FolderItem parent) : base(name, path, parent)
        {
        }

        /// <summary>
        /// The refresh flag is ignored. Each call returns a new list copy with files filtered out.
        /// </summary>
        public IReadOnlyCollection<FolderItem> GetChildren(bool refresh = false)
        {
            return Children.OfType<FolderItem>().ToList();
        }

        public void AddChild(FolderItem child)
        {
            Children.Add(child);
        }

        public void ClearChildren()
        {
            Children.Clear();
        }

        public void RemoveChild(FolderItem child)
        {
            Children.Remove(child);
        }

        /// <summary>
        /// Copies name, path and parent only; Children is left as it was.
        /// </summary>
        public void SyncItem(FolderItem otherItem)
        {
            CopyFrom(otherItem);
        }
    }
}
