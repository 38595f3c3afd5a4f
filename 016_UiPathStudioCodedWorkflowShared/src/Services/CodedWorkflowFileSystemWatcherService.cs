/*
 * Keeps one CodedWorkflowFileSystemWatcher per target path, creating it on first registration with
 * the shared file system service and disposing it on unregistration. Registering a path that is
 * already watched returns the existing watcher and ignores the new filters.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class CodedWorkflowFileSystemWatcherService : ICodedWorkflowFileSystemWatcherService
{
    private readonly IFileSystem _fileSystem;
    public ICodedWorkflowFileSystemService CodedWorkflowFileSystem { get; private set; }

    private readonly Dictionary<string, CodedWorkflowFileSystemWatcher> _fileSystemWatchers = new();
    public CodedWorkflowFileSystemWatcherService(
        IFileSystem fileSystem,
        ICodedWorkflowFileSystemService codedWorkflowFileSystemService)
    {
        _fileSystem = fileSystem;
        CodedWorkflowFileSystem = codedWorkflowFileSystemService;
    }

    /// <summary>
    /// Example: RegisterWatcher("src", ["*.cs"]) then RegisterWatcher("src", ["*.json"]) returns
    /// the same watcher, created with the first filters.
    /// </summary>
    public CodedWorkflowFileSystemWatcher RegisterWatcher(string targetPath, string[] filters)
    {
        if (!_fileSystemWatchers.TryGetValue(targetPath, out var watcher))
        {
            watcher = new CodedWorkflowFileSystemWatcher(_fileSystem, targetPath, filters, CodedWorkflowFileSystem);
            _fileSystemWatchers[targetPath] = watcher;
        }
        return watcher;
    }

    /// <summary>
    /// An unknown directory is ignored; the key must match the registered targetPath exactly.
    /// </summary>
    public void UnregisterWatcher(string targetDirectory)
    {
        if (_fileSystemWatchers.TryGetValue(targetDirectory, out var watcher))
        {
            watcher.Dispose();
            _fileSystemWatchers.Remove(targetDirectory);
        }
    }
}
