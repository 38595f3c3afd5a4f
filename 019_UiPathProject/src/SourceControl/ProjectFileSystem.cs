/*
 * Treats the plain file system as the project's item backend. Connect stores the project folder,
 * GetItems lists every file under it, and delete and move act on disk directly. Each add, delete
 * or move raises ProjectUpdated after the operation, carrying the affected path or the old and new
 * paths, so an operation that throws raises no event. No version control is done, and every item
 * counts as editable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using SearchOption = System.IO.SearchOption;

namespace UiPath.Project.SourceControl
{
    public class ProjectFileSystem : ISourceControl
    {
        /// <summary>
        /// Project root; it is null before Connect and after Disconnect, which IsConnected reads as
        /// disconnected.
        /// </summary>
        private string _projectPath;

        public int Priority { get; private set; }

        #region Constructors

        public ProjectFileSystem(int priority = 0)
        {
            Priority = priority;
        }

        #endregion

        #region Connect/disconnect overrides

        public void Connect(string projectPath)
        {
            _projectPath = projectPath;
            Connected(this, new EventArgs());
        }

        public void Disconnect()
        {
            _projectPath = null;
            Disconnected(this, new EventArgs());
        }

        public bool IsConnected()
        {
            return !String.IsNullOrWhiteSpace(_projectPath);
        }

        #endregion
        
        #region Public methods

        /// <summary>
        /// Initialized to empty delegates so they can be raised without a null check, even with no
        /// subscribers.
        /// </summary>
        public event EventHandler Connected = delegate { };
        public event EventHandler Disconnected = delegate { };

        public event EventHandler<ProjectOperationEventArgs> ProjectUpdated = delegate { };

        public bool EditItem(string path)
        {
            return true;
        }

        public bool CanEditItem(string path)
        {
            return true;
        }

        public bool AddItem(string path)
        {
            ProjectUpdated(this, new ProjectItemsEventArgs(path, OperationType.Add));
            return true;
        }

        public bool DeleteItem(string path)
        {
            if (IsDirectory(path))
            {
                // Sends the item to the recycle bin rather than deleting it permanently; only
                // error dialogs are shown.
                FileSystem.DeleteDirectory(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }
            else
            {
                FileSystem.DeleteFile(path, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
            }

            ProjectUpdated(this, new ProjectItemsEventArgs(path, OperationType.Remove));
            return true;
        }

        public bool MoveItem(string oldPath, string newPath)
        {
            if (IsDirectory(oldPath))
            {
                Directory.Move(oldPath, newPath);
            }
            else
            {
                File.Move(oldPath, newPath);
            }

            ProjectUpdated(this, new ProjectItemMovedEventArgs(oldPath, newPath));
            return true;
        }

        /// <summary>
        /// File.GetAttributes throws if the path does not exist, so callers must pass an existing
        /// item.
        /// </summary>
        private static bool IsDirectory(string path)
        {
            return File.GetAttributes(path).HasFlag(FileAttributes.Directory);
        }

        public IEnumerable<string> GetItems()
        {
	        // Returns files only, not folders. Before Connect the path is null and the enumeration
	        // throws.
	        return Directory.EnumerateFiles(_projectPath, "*", SearchOption.AllDirectories);
        }

        public void OnProjectModified(ProjectOperationEventArgs eventArgs)
        {
        }
        #endregion
    }
}
