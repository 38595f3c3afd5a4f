/*
 * Service that returns the file extension for a given path.
 */
namespace UiPath.Studio.Shared.Browser.Interfaces
{
    public interface IFileExtensionService
    {
        string GetFileExtension(string path);
    }
}
