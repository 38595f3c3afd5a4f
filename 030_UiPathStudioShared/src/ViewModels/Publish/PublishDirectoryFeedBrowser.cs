/*
 * Asks the user to pick a local feed folder for publishing and chooses where the folder dialog
 * first opens. GetFeed tries the parent folder of the current feed path first. If that fails, it
 * tries the last browse folder kept in the publish history, then the default project folder, then
 * the user's documents folder. It returns the chosen path, or null when the dialog is cancelled.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Configuration;
using UiPath.Studio.Shared.LocalizationResources;

namespace UiPath.Studio.Shared.ViewModels.Publish
{
    public class PublishDirectoryFeedBrowser : IPublishDirectoryFeedBrowser
    {
        private readonly IPublishUriHistory _publishHistory;
        private readonly IFileSystem _fileSystem;
        private readonly IDialogService _folderDialogService;
        private readonly IPathConstants _pathConstants;

        public PublishDirectoryFeedBrowser(IPublishUriHistory publishHistory, IFileSystem fileSystem,
                                          IDialogService folderDialogService, IPathConstants pathConstants)
        {
            _publishHistory = publishHistory;
            _fileSystem = fileSystem;
            _folderDialogService = folderDialogService;
            _pathConstants = pathConstants;
        }

        public string GetFeed(string feedUrl)
        {
            // Stays null unless the current feed path has a parent; for example, "C:\Feeds\Team"
            // opens the dialog in "C:\Feeds".
            string initialFolder = null;
            // Any failure while resolving the parent is swallowed, including a malformed path or
            // one with no parent, so the fallbacks below apply.
            try
            {
                if (!string.IsNullOrEmpty(feedUrl))
                {
                    initialFolder = _fileSystem.Directory.GetParent(feedUrl).FullName;
                }
            }
            catch
            {
            }

            if (string.IsNullOrEmpty(initialFolder))
            {
                initialFolder = GetDialogInitialFolder() ?? GetDialogInitialDefaultFolder();
            }

            var dialogResult = _folderDialogService.ShowSelectFolderDialog(strings.PublishWindow_FolderDialogTitle, initialFolder, out string selectedFolder);
            // A false result and a null result both count as a cancel.
            if (dialogResult != true)
            {
                return null;
            }

            return selectedFolder;
        }

        private string GetDialogInitialDefaultFolder()
        {
            var fallbackFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var defaultProjectFolder = _pathConstants.DefaultProjectFolder;

            if (_fileSystem.Directory.Exists(defaultProjectFolder))
            {
                return defaultProjectFolder;
            }

            return fallbackFolder;
        }

        private string GetDialogInitialFolder()
        {
            var initialDirectory = _publishHistory.LastPublishBrowseInitialFolder;
            // A history folder that no longer exists yields null, so the default-folder fallback
            // takes over.
            if (_fileSystem.Directory.Exists(initialDirectory))
            {
                return initialDirectory;
            }
            return null;
        }
    }
}
