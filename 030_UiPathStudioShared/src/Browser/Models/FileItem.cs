/*
 * File entry in the browser tree; it adds nothing to BrowserItem beyond its type.
 */
namespace UiPath.Studio.Shared.Browser.Models
{
    public class FileItem : BrowserItem
    {
        public FileItem(string name, string path, FolderItem parent) : base(name, path, parent)
        {
        }
    }
}
