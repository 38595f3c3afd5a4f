/*
 * Adds begin-access and end-access events; the end event carries only the FileSystemInfoBase.
 */
using System.IO.Abstractions;
using System;

namespace UiPath.Studio.Contracts.FileSystem
{
    public interface IFileSystemAccessNotification : IFileSystemOperationsBase
    {
        event EventHandler<BeginAccessEventArgs> OnBeginAccess;
        event EventHandler<FileSystemInfoBase> OnEndAccess;
    }
}
