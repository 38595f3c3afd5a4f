/*
 * View model for a file entry in the browser's detail list. It picks its icon once, in the
 * constructor, from the extension that IFileExtensionService returns for the item's path. A .xaml
 * file gets a resource icon by key; every other extension, including an empty one, is passed to
 * IconTools. A null FileItem is rejected at construction.
 */
using System;
using System.IO.Abstractions;
using UiPath.Studio.Contracts;
using UiPath.Studio.Shared.Browser.Interfaces;
using UiPath.Studio.Shared.Browser.Models;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.Browser.ViewModels
{
    public class FileViewModel : BaseBrowserItemViewModel
    {
        private readonly FileItem _fileItem;
        private readonly IFileSystem _fileSystem;
        private readonly IFileExtensionService _fileExtensionService;

        private const string XamlFileExtension = ".xaml";
        private const string XamlFileIconKey = "XamlFileIcon";

        public FileViewModel(FileItem fileItem, IResourceIconsService resourceIconsService, IFileSystem fileSystem, IFileExtensionService fileExtensionService) : base(resourceIconsService)
        {
            _fileItem = fileItem ?? throw new ArgumentNullException(nameof(fileItem));
            _fileSystem = fileSystem;
            _fileExtensionService = fileExtensionService;

            ResolveIcon();
        }

        private void ResolveIcon()
        {
            var extension = _fileExtensionService.GetFileExtension(_fileItem.Path);

            // Lowercasing makes the test case-insensitive, so ".XAML" also gets the XAML icon.
            if (extension.ToLowerInvariant() == XamlFileExtension)
            {
                Icon = GetIcon(XamlFileIconKey);
                return;
            }

            // The empty extension returned for an unparsable path also ends up here.
            Icon = IconTools.GetDrawingImageForFileExtension(extension, _fileSystem);
        }
    }
}
