using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.App.FileSystem;


namespace UiPath.Studio.App.Desktop.FileSystem.Interfaces;

/// <summary>
/// Interface defining a background directory enumerator.
/// </summary>
public interface IFileSystemBackgroundEnumerator
{
    /// <summary>
    /// Event fired when a refresh has been detected and completed.
    /// </summary>
    event AsyncEventHandler<FilesChangedEventArgs> FilesChanged;

    /// <summary>
    /// Get method that returns the task of the background enumerator.
    /// </summary>
    Task Task { get; }

    /// <summary>
    /// Initialize the enumerator.
    /// </summary>
    /// <param name="rootDirectory">The name of the root directory.</param>
    void Setup(string rootDirectory);

    /// <summary>
    /// Clears the cache.
    /// </summary>
    void Clear();

    /// <summary>
    /// Fire a refresh.
    /// </summary>
    void FireRefresh();

    /// <summary>
    /// Gets all cached directories for the specified directory path.
    /// </summary>
    /// <returns>A collection of DirectoryInfo objects representing the cached subdirectories.</returns>
    IReadOnlyCollection<System.IO.Abstractions.DirectoryInfoBase> GetDirectories(string directory);

    /// <summary>
    /// Gets all cached files for the specified directory path.
    /// </summary>
    /// <returns>A collection of FileInfo objects representing the cached files.</returns>
    IReadOnlyCollection<System.IO.Abstractions.FileInfoBase> GetFiles(string directory);

    /// <summary>
    /// Gets all cached visible files paths in project subdirectories.
    /// </summary>
    /// <returns>A collection of string representing the cached visible files paths.</returns>
    IReadOnlyCollection<string> GetAllCachedVisibleFilesPaths();

    /// <summary>
    /// Push the refresh without filtering
    /// </summary>
    void PushRefresh();

    /// <summary>
    /// Asynchronously refresh the File System Project if there are any pending changes for the project folder.
    /// </summary>
    Task Refresh();
}
