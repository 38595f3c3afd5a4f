/*
 * Declares dialogs for choosing files and folders and for showing prompts. Open, indicate and save
 * dialogs take persistence options and return the chosen option and file names through out
 * parameters. The folder and file selectors each return a single path. Every dialog returns a
 * nullable bool, so callers must handle null separately from true and false.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IDialogService
    {
        bool? ShowOpenDialog(string title, IEnumerable<PersistenceOptions> options, out PersistenceOptions selected, out string[] fileNames, string initialDirectory = null, bool allowMultipleFiles = false);

        bool? ShowIndicateFileDialog(string title, IEnumerable<PersistenceOptions> options, out PersistenceOptions selected, out string[] fileNames, string initialDirectory = null, bool allowMultipleFiles = false);

        bool? ShowSaveDialog(string title, IEnumerable<PersistenceOptions> options, out PersistenceOptions selected, out string fileName, string initialPath = null);

        bool? ShowSelectFolderDialog(string description, string initialPath, out string folderPath);

        bool? ShowSelectFileDialog(string description, string initialPath, out string filePath);

        /// <summary>
        /// ShowPrompt takes an IPromptable, and RegisterPrompter takes an IPrompter.
        /// </summary>
        void ShowPrompt(IPromptable promptable);

        void RegisterPrompter(IPrompter prompt);
    }
}
