/*
 * Registers and unregisters file system watchers by target path, and exposes a file system
 * service.
 */
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

public interface ICodedWorkflowFileSystemWatcherService
{
    CodedWorkflowFileSystemWatcher RegisterWatcher(string targetPath, string[] filters);

    /// <summary>
    /// The target path is the key, matching the path given to RegisterWatcher.
    /// </summary>
    void UnregisterWatcher(string targetPath);

    ICodedWorkflowFileSystemService CodedWorkflowFileSystem { get; }
}
