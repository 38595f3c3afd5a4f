/*
 * Adds events to the file system operations: one at the start of access carrying
 * BeginAccessEventArgs, and one at the end carrying the item.
 */
using System;
using System.IO.Abstractions;

namespace UiPath.Studio.Contracts
{
    public interface IFileSystemAccessNotification : IFileSystemOperations
    {
        event EventHandler<BeginAccessEventArgs> OnBeginAccess;

        event EventHandler<FileSystemInfoBase> OnEndAccess;
    }
}
