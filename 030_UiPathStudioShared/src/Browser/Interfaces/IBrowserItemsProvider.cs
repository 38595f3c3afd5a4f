/*
 * Asynchronously supplies the root folder from which browser items are read.
 */
using System.Threading.Tasks;
using UiPath.Studio.Shared.Browser.Models;

namespace UiPath.Studio.Shared.Browser.Interfaces
{
    public interface IBrowserItemsProvider
    {
        Task<FolderItem> GetRootFolderAsync();
    }
}
