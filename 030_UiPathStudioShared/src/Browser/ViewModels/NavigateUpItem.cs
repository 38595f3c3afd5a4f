/*
 * Detail-view entry shown as ".." with the folder icon. It holds the parent node to navigate to
 * and has no behavior of its own.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Browser.Models;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Browser.ViewModels
{
    public class NavigateUpItem : BaseBrowserItemViewModel
    {
        public NavigateUpItem(IResourceIconsService resourceIconsService, TreeNodeViewModel<FolderItem> parent) : base(resourceIconsService)
        {
            Parent = parent;

            Icon = GetIcon(FolderViewModel.FolderIconKey);

            DisplayName = "..";
        }

        public TreeNodeViewModel<FolderItem> Parent { get; }
    }
}
