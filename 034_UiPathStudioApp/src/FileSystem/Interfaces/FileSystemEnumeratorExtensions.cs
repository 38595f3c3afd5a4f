/*
 * Returns the project's background enumerator when it implements
 * IHasFileSystemBackgroundEnumerator, otherwise null.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.FileSystem.Interfaces;

public static class FileSystemEnumeratorExtensions
{
    public static IFileSystemBackgroundEnumerator GetFileSystemEnumerator(this IProject project)
    {
        return project is IHasFileSystemBackgroundEnumerator hasEnumerator ? hasEnumerator.BackgroundEnumerator : null;
    }
}
