/*
 * Registers and unregisters a watcher per target path with filename filters, and exposes the
 * coded-workflow file-system service.
 */
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces
{
    public interface ICodedWorkflowFileSystemWatcher
    {
        CodedWorkflowFileSystemWatcher RegisterWatcher(string targetPath, string[] filters);
        void UnregisterWatcher(string targetPath);
        ICodedWorkflowFileSystemService CodedWorkflowFileSystem { get; }
    }
}
