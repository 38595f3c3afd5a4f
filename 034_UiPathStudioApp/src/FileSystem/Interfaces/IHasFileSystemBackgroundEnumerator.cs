/*
 * Exposes a file system background enumerator through a read-only property.
 */
using UiPath.Shared;

namespace UiPath.Studio.App.FileSystem.Interfaces
{
    public interface IHasFileSystemBackgroundEnumerator
    {
        IFileSystemBackgroundEnumerator BackgroundEnumerator { get; }
    }
}
