/*
 * Base model for an entry in the browser tree, holding its name, path and parent folder. The
 * setters are private, so after construction only CopyFrom can change them; it overwrites all
 * three from another item.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Browser.Models
{
    public abstract class BrowserItem : ICopyFrom<BrowserItem>
    {
        protected BrowserItem(string name, string path, FolderItem parent)
        {
            Name = name;
            Path = path;
            Parent = parent;
        }

        public string Name { get; private set; }
        public FolderItem Parent { get; private set; }
        public string Path { get; private set; }
        public virtual void CopyFrom(BrowserItem other)
        {
            // A null source leaves the item unchanged instead of throwing.
            if (other == null)
            {
                return;
            }

            Parent = other.Parent;
            Name = other.Name;
            Path = other.Path;
        }
    }
}
