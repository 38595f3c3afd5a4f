/*
 * Builds an in-memory snapshot of a directory tree on background tasks and serves directory and
 * file listings from it, reading the disk directly when there is no snapshot or a directory is
 * missing from it. A refresh cancels the previous run and walks the tree from the root stored by
 * Setup through a shared work queue. It then either publishes the snapshot and raises FilesChanged
 * with the files added and removed, or, for a pushed refresh, parks it until the next normal
 * refresh publishes it without rescanning.
 */
using System.Collections.Concurrent;
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.App.FileSystem.Interfaces;

namespace UiPath.Studio.App.FileSystem;

public sealed class FileSystemBackgroundEnumerator : IFileSystemBackgroundEnumerator, IDisposable
{
    /// <summary>
    /// Directory names matched case-insensitively and skipped during scans, together with
    /// everything beneath them.
    /// </summary>
    public static readonly string[] HiddenFolders = { ".local", ".git", ".svn" };

    private readonly IFileSystem _fileSystem;
    private string _rootDirectory;
    private FileSystemSnapshot _currentSnapshot;
    /// <summary>
    /// Snapshot built by PushRefresh and held back until the next FireRefresh publishes it.
    /// </summary>
    private FileSystemSnapshot _pendingSnapshot;

    private CancellationTokenSource _cts;
    private bool _isDisposed;

    /// <summary>
    /// Starts completed so awaiting it before the first refresh returns at once; each refresh
    /// replaces it.
    /// </summary>
    public Task Task { get; private set; } = Task.CompletedTask;

    public FileSystemBackgroundEnumerator(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public void Setup(string rootDirectory)
    {
        // Keeps the current root and snapshot when IsPathEqualOrBaseOf holds for the current root
        // against the new path; otherwise switches root and drops the snapshot, so reads go to
        // disk until the next refresh.
        if (_rootDirectory?.IsPathEqualOrBaseOf(rootDirectory) == true)
            return;

        _rootDirectory = rootDirectory;
        Clear();
    }

    public event AsyncEventHandler<FilesChangedEventArgs> FilesChanged;

    public void Clear()
    {
        _currentSnapshot = null;
    }

    public void FireRefresh() => FireRefreshInternal();
    
    public IReadOnlyCollection<IDirectoryInfo> GetDirectories(string directory)
        => _currentSnapshot?.GetDirectories(directory) ?? GetDirectoriesSync(directory);
    
    public IReadOnlyCollection<string> GetDirectories()
        => (_currentSnapshot?.GetDirectoriesMapAsFlatList() ?? Enumerable.Empty<string>())
            .Where(dir => dir != _rootDirectory)
            .ToList();
    
    public IReadOnlyCollection<IFileInfo> GetFiles(string directory)
        => _currentSnapshot?.GetFiles(directory) ?? GetFilesSync(directory);

    public IReadOnlyCollection<string> GetAllCachedVisibleFilesPaths()
        => _currentSnapshot?.GetAllVisibleFiles() ?? Array.Empty<string>();

    /// <summary>
    /// Scans without raising FilesChanged; the result waits in _pendingSnapshot.
    /// </summary>
    public void PushRefresh() => FireRefreshInternal(false);

    /// <summary>
    /// Failures inside the refresh are traced, not rethrown, so awaiting here only waits for
    /// completion.
    /// </summary>
    public async Task Refresh()
    {
        FireRefresh();
        await Task;
    }

    /// <summary>
    /// Backup files are left out; if listing fails no entry is stored, so GetFiles for this
    /// directory later reads the disk.
    /// </summary>
    private static void AddFiles(IDirectoryInfo directory, FileSystemSnapshot newSnapshot, string dirPath)
    {
        try
        {
            var files = directory.GetFiles()
                .Where(f => !WorkflowProjectConstants.IsBackupFileName(f.Name))
                .ToArray();

            newSnapshot.SetFiles(dirPath, files);
        }
        catch (Exception e)
        {
            e.Trace("FileSystemBackgroundEnumerator: cannot enumerate files: " + dirPath);
        }
    }

    private static IDirectoryInfo[] AddFolders(
        IDirectoryInfo directory, FileSystemSnapshot newSnapshot, string dirPath)
    {
        // Stays empty when listing fails, so nothing beneath an unreadable directory is queued.
        var subDirs = Array.Empty<IDirectoryInfo>();
        try
        {
            subDirs = directory.GetDirectories()
                .Where(file => IsHidden(file) == false)
                .ToArray();
            
            newSnapshot.SetDirectories(dirPath, subDirs);
        }
        catch (Exception e)
        {
            e.Trace("FileSystemBackgroundEnumerator: cannot enumerate directories " + dirPath);
        }

        return subDirs;
    }

    /// <summary>
    /// Null when the name cannot be read, which the scan treats like hidden and skips.
    /// </summary>
    private static bool? IsHidden(IDirectoryInfo directory)
    {
        try
        {
            foreach (var hidden in HiddenFolders)
            {
                if (string.Equals(directory.Name, hidden, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }
        catch (Exception e)
        {
            e.Trace("FileSystemBackgroundEnumerator: cannot read directory attributes: " + directory.FullName);
        }
        return null;
    }

    private static bool TryGetFullPath(IDirectoryInfo directory, out string dirPath)
    {
        dirPath = null;
        try
        {
            dirPath = directory.FullName;
            return true;
        }
        catch (Exception e)
        {
            e.Trace("FileSystemBackgroundEnumerator: cannot read directory name");
        }
        return false;
    }
    
    private FileSystemSnapshot ExecuteRefreshInternal(CancellationToken ct)
    {
        var newSnapshot = new FileSystemSnapshot();

        var root = _fileSystem.DirectoryInfo.New(_rootDirectory);
        // Network paths get 16 parallel readers, local paths a single one.
        var numOfThreads = _rootDirectory.IsNetworkPath() ? 16 : 1;
        
        // blocking collection will ensure only the specified number of threads are reading at the same time
        var workQueue = new BlockingCollection<IDirectoryInfo>(new ConcurrentQueue<IDirectoryInfo>());
        // Counts directories queued but not yet finished, starting at one for the root. Each item
        // adds its subdirectory count before its own decrement in the finally, so the count
        // reaches zero only after the last directory; a root with two childless subdirectories
        // goes 1, 3, 2, 1, 0, and only then does CompleteAdding end every worker's loop.
        var pendingWork = 1;
        workQueue.Add(root);
        
        var tasks = new Task[numOfThreads];
        for (var i = 0; i < numOfThreads; ++i)
        {
            tasks[i] = Task.Run(() =>
            {
                try
                {
                    // Cancellation makes this enumeration throw OperationCanceledException, which
                    // the worker swallows, leaving a partial snapshot.
                    foreach (var dir in workQueue.GetConsumingEnumerable(ct))
                    {
                        if (ct.IsCancellationRequested)
                            break;
                        
                        try
                        {
                            // cannot continue when a directory name is not readable
                            if (!TryGetFullPath(dir, out var dirPath))
                                continue;
                            // skip reading for directories that are hidden
                            var isHidden = IsHidden(dir);
                            // Skips hidden (true) and unreadable (null) names alike; this also
                            // covers the root, which AddFolders never filtered.
                            if (isHidden != false)
                                continue;

                            AddFiles(dir, newSnapshot, dirPath);
                            var subDirs = AddFolders(dir, newSnapshot, dirPath);
                            if (subDirs.Length > 0)
                            {
                                Interlocked.Add(ref pendingWork, subDirs.Length);
                                foreach (var subDir in subDirs)
                                    workQueue.Add(subDir);
                            }
                        }
                        finally
                        {
                            // mark this item as complete and complete the adding to the blocking queue when no more are pending
                            if (Interlocked.Decrement(ref pendingWork) == 0)
                                workQueue.CompleteAdding();
                        }
                    }
                }
                catch (OperationCanceledException) { }
            }, ct);
        }

        try
        {
            // WaitAll raises AggregateException when workers were canceled before starting; it is
            // swallowed and the caller checks the token.
            Task.WaitAll(tasks);
        }
        catch (AggregateException)
        {
            // Intentional
        }
        finally
        {
            workQueue.Dispose();
        }

        return newSnapshot;
    }

    private void FireRefreshInternal(bool setCurrent = true)
    {
        // The previous run keeps going briefly but sees its token canceled and discards its scan
        // instead of publishing it.
        _cts?.Cancel();
        _cts?.Dispose();
        _cts = new CancellationTokenSource();
        var ct = _cts.Token;

        Task = Task.Run(async () =>
        {
            try
            {
                var pendingSnapshot = _pendingSnapshot;
                // A normal refresh with a parked pushed snapshot publishes that snapshot and skips
                // the scan.
                if (setCurrent && pendingSnapshot != null)
                {
                    await SetCurrentSnapshotAsync(pendingSnapshot);
                    _pendingSnapshot = null;
                    return;
                }
                
                // Runs synchronously on this pool thread and blocks until all workers finish.
                var newSnapshot = ExecuteRefreshInternal(ct);
                // if the refresh was interrupted don't save refreshed data
                if (ct.IsCancellationRequested)
                    return;
                
                if (setCurrent)
                {
                    await SetCurrentSnapshotAsync(newSnapshot);
                    _pendingSnapshot = null;
                    return;
                }
                
                _pendingSnapshot = newSnapshot;
            }
            catch (Exception e)
            {
                // Any failure, including one from a FilesChanged handler, is traced and Task still
                // completes normally.
                e.Trace("FileSystemBackgroundEnumerator: FireRefreshInternal");
            }
        });
    }

    private async Task SetCurrentSnapshotAsync(FileSystemSnapshot newSnapshot)
    {
        // Without a previous snapshot only AllFiles is filled and NewFiles and DeletedFiles stay
        // empty; otherwise old {a, b} and new {b, c} give NewFiles {c} and DeletedFiles {a}, by
        // exact string.
        var hadSnapshot = _currentSnapshot != null;

        var oldFiles = GetAllCachedVisibleFilesPaths();
        var newFiles = newSnapshot?.GetAllVisibleFiles() ?? Array.Empty<string>();

        var args = new FilesChangedEventArgs
        {
            AllFiles = newFiles,
            NewFiles = hadSnapshot ? newFiles.Except(oldFiles).ToArray() : Array.Empty<string>(),
            DeletedFiles = hadSnapshot ? oldFiles.Except(newFiles).ToArray() : Array.Empty<string>(),
        };

        // Set before the handlers run, so a handler reading the enumerator sees the new listing.
        _currentSnapshot = newSnapshot;

        await (FilesChanged?.InvokeAsync(this, args) ?? Task.CompletedTask);
    }
    
    private IDirectoryInfo[] GetDirectoriesSync(string directory)
        => _fileSystem.DirectoryInfo.New(directory).GetDirectories();
    
    private IFileInfo[] GetFilesSync(string directory)
        => _fileSystem.DirectoryInfo.New(directory).GetFiles();

    /// <summary>
    /// Cancels the running refresh token but does not wait for Task to finish.
    /// </summary>
    void Dispose(bool disposing)
    {
        if (_isDisposed) 
            return;
        
        _isDisposed = true;
        if (disposing)
        {
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = null;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
