/*
 * Lists a project item's child directories and files, optionally given earlier item collections,
 * and refreshes asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Desktop.ProjectItems.Interfaces
{
    public interface IFileSystemProjectItemEnumerator
    {
        ICollection<IProjectItem> GetChildDirectories(IProjectItem projectItem,
            ICollection<IProjectItem> oldItems = null);

        List<IProjectItem> GetChildFiles(IProjectItem projectItem, List<IProjectItem> oldItems = null);
        Task              Refresh();
    }
}
