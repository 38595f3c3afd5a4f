/*
 * Lets a type expose a background file-system enumerator to callers.
 */
namespace UiPath.Studio.App.Desktop.FileSystem.Interfaces
{
    public interface IHasFileSystemBackgroundEnumerator
    {
        IFileSystemBackgroundEnumerator BackgroundEnumerator { get; }
    }
}
