using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Shared;

namespace UiPath.Studio.App.FileSystem.Interfaces;

public interface IFileSystemBackgroundEnumerator : IDisposable
{
    /// <summary>
    ///     Fires when a file change has been detected on the watched directory
    /// </summary>
    event AsyncEventHandler<FilesChangedEventArgs> FilesChanged;

    /// <summary>
    ///     Returns the background task that runs the enumeration
    /// </summary>
    Task Task { get; }

    /// <summary>
    ///     Starts the enumerator watching
    /// </summary>
    void Setup(string rootDirectory);

    /// <summary>
    ///     Clears internal state
    /// </summary>
    void Clear();

    /// <summary>
    ///     Fires a file refresh event - files are always refreshed after this call has completed
    ///     unless the fileInfo event args are cancelled
    /// </summary>
    void FireRefresh();

    /// <summary>
    ///     Get all directories inside the specified directory
    /// </summary>
    /// <param name="directory">If directory is not specified the most recently enumerated directory is used.</param>
    IReadOnlyCollection<IDirectoryInfo> GetDirectories(string directory);

    /// <summary>
    ///     Returns all directories
    /// </summary>
    IReadOnlyCollection<string> GetDirectories();

    /// <summary>
    ///     Gets all the files in the specified directory that should be visible in project explorer
    /// </summary>
    IReadOnlyCollection<IFileInfo> GetFiles(string directory);

    /// <summary>
    ///     Gets all the files in the specified directory that should be visible in project explorer from cache
    /// </summary>
    IReadOnlyCollection<string> GetAllCachedVisibleFilesPaths();

    /// <summary>
    ///     Signals the background enumerator to refresh
    /// </summary>
    void PushRefresh();

    /// <summary>
    ///     Asynchronously runs the background task, once.
    /// </summary>
    Task Refresh();
}
