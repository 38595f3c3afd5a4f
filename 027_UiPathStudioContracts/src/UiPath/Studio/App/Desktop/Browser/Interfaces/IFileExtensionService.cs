/*
 * Returns the file extension for a given path string.
 */
namespace UiPath.Studio.App.Desktop.Browser.Interfaces
{
    public interface IFileExtensionService
    {
        string GetFileExtension(string path);
    }
}
