/*
 * Provides file operations over System.IO.Abstractions items: paired begin and end access,
 * deletion, moving, sending to trash and editing checks. CanHandle reports whether an
 * implementation accepts a given item.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IFileSystemOperations
    {
        Task<IBeginAccessResult> BeginAccessAsync(FileSystemInfoBase path, AccessMode? desiredAccess = null);

        bool CanHandle(FileSystemInfoBase path);

        /// <summary>
        /// Delete and Move each come in synchronous and async forms.
        /// </summary>
        void Delete(FileSystemInfoBase item);
        Task DeleteAsync(FileSystemInfoBase item);

        Task EndAccessAsync(FileSystemInfoBase path, IEndAccessArgs args = null);

        /// <summary>
        /// Returns a sequence, so a single path can yield several results.
        /// </summary>
        IEnumerable<IIsEditingAllowedResult> IsEditingAllowed(FileSystemInfoBase path);

        /// <summary>
        /// Move is generic, so the source and target share one FileSystemInfoBase-derived type.
        /// </summary>
        void Move<T>(T from, T to) where T : FileSystemInfoBase;
        Task MoveAsync<T>(T from, T to) where T : FileSystemInfoBase;

        void SendToTrash(FileSystemInfoBase fileInfo);
    }
}
