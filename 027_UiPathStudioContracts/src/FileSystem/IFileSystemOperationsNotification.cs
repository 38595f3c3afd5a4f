/*
 * Raises an event carrying the old and new item when an item moves, and a plain event when the
 * operations change.
 */
using System;
using System.IO.Abstractions;

namespace UiPath.Studio.Contracts.FileSystem
{
  public interface IFileSystemOperationsNotification
  {
    event EventHandler<(FileSystemInfoBase oldItem, FileSystemInfoBase newItem)> OnFileSystemItemMoved;

    event EventHandler OnFileSystemOperationsChanged;
  }
}
