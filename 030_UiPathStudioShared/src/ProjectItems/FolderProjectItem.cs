/*
 * A folder node whose children are built lazily from disk through the shared enumerator.
 * Subfolders come first, then files, and each group is sorted by the comparer. On a refresh the
 * old children are passed back in, so existing items are reused. Delete removes a child from the
 * cached list and sends its path to the trash. Equality and hashing rest on the exact,
 * case-sensitive Location string.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ProjectItems;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class FolderProjectItem : ProjectItemBase, System.IEquatable<FolderProjectItem>
    {
        protected readonly FileSystemProjectItemEnumerator _projectItemEnumerator;
        protected readonly IExtendedFileSystem _extendedFileSystem;

        protected string _location;

        public FolderProjectItem(FileSystemProjectItemEnumerator projectItemEnumerator, IExtendedFileSystem fileSystem, IProjectItem parent, string path, System.Predicate<string> canModify = null)
          : base(parent)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new System.ArgumentException(nameof(path));
            }

            _checkCanModify = canModify;
            _projectItemEnumerator = projectItemEnumerator;
            // The file system must be set before Location is assigned, because the Location setter
            // reads it to update Name.
            _extendedFileSystem = fileSystem ?? throw new System.ArgumentNullException(nameof(fileSystem));

            Location = path;
            Name = _extendedFileSystem.Path.GetFileName(path);
        }

        #region IProjectItem Members

        public override ProjectItemType ProjectItemType => ProjectItemType.Folder;

        public override string Location
        {
            get { return _location; }
            protected set
            {
                _location = value;
                Name = _extendedFileSystem.Path.GetFileName(_location);
            }
        }

        public override IReadOnlyCollection<IProjectItem> GetChildren(bool refresh)
        {
            if (_children == null || refresh)
            {
                List<IProjectItem> children = new List<IProjectItem>();
                // Passing the current _children lets the enumerator reuse existing items.
                // _children is replaced only after both lists are built, so reuse sees the
                // previous listing.
                children.AddRange(_projectItemEnumerator.GetChildDirectories(this, _children).OrderBy(d => d, Comparer));
                children.AddRange(_projectItemEnumerator.GetChildFiles(this, _children).OrderBy(f => f, Comparer));
                _children = children;
            }

            return _children;
        }

        public override string IconUri => FolderIconUri;

        #endregion

        private const string FolderIconUri = "FolderIcon";

        public override bool Delete(IProjectItem itemToRemove, bool refresh = false)
        {
            // Children returns the cached list, loading it if needed. An item that is not listed
            // there, or whose CanModify is false, is refused with false and nothing on disk is
            // touched.
            if (itemToRemove == null || !Children.Contains(itemToRemove) || !itemToRemove.CanModify)
            {
                return false;
            }

            // The child leaves the cached list before the trash call, so if that call fails the
            // list stays without it until the next refresh.
            _children.Remove(itemToRemove);

            _extendedFileSystem.SendToTrash(_extendedFileSystem.FileInfo.FromFileName(itemToRemove.Location));

            // With refresh, the list is rebuilt from disk, which also picks up any other changes
            // made in the meantime.
            if (refresh)
            {
                GetChildren(true);
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FolderProjectItem other))
                return false;
            return Equals(other);
        }

        public bool Equals(FolderProjectItem other)
        {
            // A null other yields null. That never equals a location set by the constructor, since
            // the constructor rejects empty paths. The comparison is ordinal and case-sensitive,
            // unlike FileProjectItem's.
            return (other?.Location ?? null) == Location;
        }

        public override int GetHashCode()
        {
            return Location.GetHashCode();
        }
    }
}
