/*
 * Represents one file in the project tree. It keeps the path given at construction and derives the
 * display name and extension from it through the injected file system. It compares equal to
 * another file item when the two locations match by IsPathEqual. The extension is read once, in
 * the constructor, so IsWorkflowFile always reflects the path as first given.
 */
using System;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ProjectItems;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class FileProjectItem : ProjectItemBase, IEquatable<FileProjectItem>
    {
        protected readonly IExtendedFileSystem _extendedFileSystem;

        private readonly string _extension;
        protected string _location;

        public FileProjectItem(IExtendedFileSystem extendedFileSystem, IProjectItem parent, string filePath, Predicate<string> canModify = null)
            : base(parent)
        {
            // The path is checked before the file system, so a null or empty path throws
            // ArgumentException even when extendedFileSystem is also null.
            if (String.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException(nameof(filePath));
            }

            _extendedFileSystem = extendedFileSystem ?? throw new ArgumentNullException(nameof(extendedFileSystem));
            Name = _extendedFileSystem.Path.GetFileName(filePath);
            _location = filePath;
            _extension = _extendedFileSystem.Path.GetExtension(_location);

            // The base CanModify reads this predicate once with Location and caches the answer; a
            // null predicate makes the item modifiable.
            _checkCanModify = canModify;
        }

        #region IProjectItem Members

        public override ProjectItemType ProjectItemType => ProjectItemType.File;

        public override string Location => _location;

        #endregion

        public bool IsWorkflowFile()
        {
            return _extension.Equals(".xaml", StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FileProjectItem other))
                return false;
            return Equals(other);
        }

        public bool Equals(FileProjectItem other)
        {
            if (other == null)
                return false;
            return other.Location.IsPathEqual(Location);
        }

        public override int GetHashCode()
        {
            // Hashes only the last path segment, ignoring case and trailing separators. For
            // example, "C:\a\Main.xaml" and "D:\b\main.XAML" get the same hash, so the hash stays
            // coarse and Equals makes the real decision.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(_extendedFileSystem.Path.GetFileName(Location.TrimEnd('\\', '/')));
        }
    }
}
