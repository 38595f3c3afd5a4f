/*
 * Tree node for a folder that also supplies the contents of a detail pane. DetailViewItems is a
 * lazy iterator. It yields a ".." NavigateUpItem when the node has a parent, then the child folder
 * nodes already in the tree, then a new FileViewModel for each file in the model. Files are not
 * tree nodes; they come straight from Model.Children.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Windows.Media;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Browser.Interfaces;
using UiPath.Studio.Shared.Browser.Models;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared.Browser.ViewModels
{
    public class FolderViewModel : TreeNodeViewModel<FolderItem>, IBrowserItemViewModel
    {
        private readonly Func<FileItem, FileViewModel> _fileViewModelFactory;
        private readonly IResourceIconsService _iconsService;
        public const string FolderIconKey = "FolderIcon";

        public FolderViewModel(
            TreeNodeViewModel<FolderItem> parent,
            FolderItem model,
            Func<FileItem, FileViewModel> fileViewModelFactory,
            IResourceIconsService resourceIconsService,
            IFileSystem fileSystem) : base(parent, model, null, resourceIconsService)
        {
            _iconsService = resourceIconsService;
            _fileViewModelFactory = fileViewModelFactory;
        }

        /// <summary>
        /// Each enumeration creates new NavigateUpItem and FileViewModel instances, so repeated
        /// enumerations do not return the same objects. Example: a folder with a parent, 2
        /// subfolders and 3 files yields 6 items.
        /// </summary>
        public IEnumerable<IBrowserItemViewModel> DetailViewItems
        {
            get
            {
                if (Parent != null)
                {
                    yield return new NavigateUpItem(_iconsService, Parent);
                }

                // These are the tree's node view models, so subfolders appear in tree order.
                foreach (var folder in Children.OfType<FolderViewModel>())
                {
                    yield return folder;
                }

                foreach (var fileItem in Model.Children.OfType<FileItem>())
                {
                    var fileVM = _fileViewModelFactory(fileItem);
                    // The display name is taken from the model's name each time an item is
                    // created.
                    fileVM.DisplayName = fileItem.Name;
                    yield return fileVM;
                }
            }
        }

        /// <summary>
        /// Every folder node gets the same resource icon.
        /// </summary>
        protected override DrawingImage GetIcon()
        {
            return GetIcon(FolderIconKey);
        }
    }
}
