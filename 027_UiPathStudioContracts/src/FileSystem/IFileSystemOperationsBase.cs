/*
 * Declares operations on abstracted file-system items. CanHandle, Delete and Move each come in
 * sync and async forms, and there is a begin/end access pair. SendToTrash is the only operation
 * without an async counterpart.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.FileSystem
{
  public interface IFileSystemOperationsBase
  {
    Task<IBeginAccessResult> BeginAccessAsync(IBeginAccessArgs args);

    bool CanHandle(FileSystemInfoBase path);

    Task<bool> CanHandleAsync(FileSystemInfoBase path);

    void Delete(FileSystemInfoBase item);

    Task DeleteAsync(FileSystemInfoBase item);

    Task EndAccessAsync(IEndAccessArgs args);

    void Move(FileSystemInfoBase from, FileSystemInfoBase to);

    Task MoveAsync(FileSystemInfoBase from, FileSystemInfoBase to);

    void SendToTrash(FileSystemInfoBase fileInfo);
  }
}
