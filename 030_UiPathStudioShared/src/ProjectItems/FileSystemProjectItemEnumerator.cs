/*
 * Lists the immediate subfolders and files of a project item's directory on disk. Each entry that
 * passes the matching filter becomes a project item, either reused from a previous listing or
 * newly created by the factory. Reuse keeps existing item objects, and their cached state, alive
 * across refreshes. Both methods return an empty list when the directory does not exist, and
 * neither recurses; folder items call back in when their own children are requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ProjectItems;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.ProjectItems
{
    /// <summary>
    /// Both filters receive a full path as returned by the file system and return true to keep the
    /// entry.
    /// </summary>
    public delegate bool FileFilter(string file);
    public delegate bool FolderFilter(string folder);

    public class FileSystemProjectItemEnumerator
    {
        private readonly IExtendedFileSystem _extendedFileSystem;
        private readonly IProjectItemFactory _factory;
        private readonly FileFilter _fileFilter;
        private readonly FolderFilter _folderFilter;

        public FileSystemProjectItemEnumerator(IExtendedFileSystem extendedFileSystem, IProjectItemFactory factory,
            FileFilter fileFilter, FolderFilter folderFilter)
        {
            _extendedFileSystem = extendedFileSystem;
            _factory = factory;
            _fileFilter = fileFilter;
            _folderFilter = folderFilter;
        }

        /// <summary>
        /// Returns the child directories in the file system.
        /// </summary>
        /// <param name="oldItems">Items that need to be reused</param>
        public virtual ICollection<IProjectItem> GetChildDirectories(IProjectItem projectItem, ICollection<IProjectItem> oldItems = null)
        {
            var children = new List<IProjectItem>();

            if (!_extendedFileSystem.Directory.Exists(projectItem.Location))
            {
                return children;
            }

            foreach (var directory in _extendedFileSystem.Directory.GetDirectories(projectItem.Location))
            {
                // A reused folder is matched on type and case-insensitive full path. The lookup
                // scans all of oldItems for each directory and runs before the filter, so a
                // matching old folder that is now filtered out is dropped.
                var oldItem = oldItems?.FirstOrDefault(x => x.ProjectItemType == ProjectItemType.Folder && string.Compare(x.Location, directory, StringComparison.InvariantCultureIgnoreCase) == 0);

                if (_folderFilter(directory))
                {
                    var folder = oldItem ?? _factory.CreateFolderProjectItem(projectItem, directory);
                    children.Add(folder);
                }
            }

            return children;
        }

        /// <summary>
        /// Returns the child files in the file system.
        /// </summary>
        /// <param name="oldItems">Items that need to be reused</param>
        public virtual List<IProjectItem> GetChildFiles(IProjectItem projectItem, List<IProjectItem> oldItems = null)
        {
            List<IProjectItem> children = new List<IProjectItem>();

            if (!_extendedFileSystem.Directory.Exists(projectItem.Location))
            {
                return children;
            }

            // Files are sorted case-insensitively so the forward-only scan over oldItems below can
            // resume where the last match ended.
            var filesInFs = _extendedFileSystem.Directory.GetFiles(projectItem.Location).OrderBy(f => f, StringComparer.InvariantCultureIgnoreCase).ToArray();

            // This is the index just past the last reused old item, and the search for the next
            // file starts there. Matches are therefore found only when oldItems follows the same
            // case-insensitive path order. For example, old items [a, b, c] and files [a, c] match
            // a at 0 and c at 2, leaving the index at 3. An old item that sits before an earlier
            // match is never found, and a new item is created instead.
            int oldItemIndex = 0;

            foreach (var file in filesInFs)
            {
                if (_fileFilter(file))
                {
                    IProjectItem reuseProjectItem = null;
                    if (oldItems != null)
                    {
                        for (var i = oldItemIndex; i < oldItems.Count; i++)
                        {
                            var oldItem = oldItems[i];
                            if (oldItem.ProjectItemType == ProjectItemType.File && string.Compare(oldItem.Location, file, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                reuseProjectItem = oldItem;
                                oldItemIndex = i + 1;
                                break;
                            }
                        }
                    }

                    children.Add(reuseProjectItem ?? _factory.CreateFileProjectItem(projectItem, file));
                }
            }

            return children;
        }
    }
}
