/*
 * Asynchronously returns the root folder item and creates a named folder under a given parent.
 */
using System.Threading.Tasks;
using UiPath.Studio.App.Desktop.Browser.Models;

namespace UiPath.Studio.App.Desktop.Browser.Interfaces
{
    public interface IBrowserItemsProvider
    {
        Task<FolderItem> GetRootFolderAsync();
        Task<FolderItem> CreateFolder(string folderName, FolderItem parent);
    }
}
