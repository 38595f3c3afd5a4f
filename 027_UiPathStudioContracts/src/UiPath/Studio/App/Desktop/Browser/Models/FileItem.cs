/*
 * Leaf node of the browser tree; adds nothing to BrowserItem.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Desktop.Browser.Models;

public sealed class FileItem : BrowserItem
{
    public FileItem(string name, string path, FolderItem parent)
        : base(name, path, parent)
    {
    }
}
