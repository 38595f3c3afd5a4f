using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Interfaces
{
  /// <summary>
  /// Listens to changes in the Windows FileSystem and executes various operations.
  /// </summary>
  /// <remarks>
  /// It doesn't listen to the Studio Artifacts changes(the Windows filesystem listeners are disabled for them).
  /// The file operations are ignored if the corresponding extension is disabled.
  /// </remarks>
  public interface IFileSystemEventsService<T>
  {
    /// <summary>
    /// Occurs when a <see cref="T"/> is created.
    /// </summary>
    /// <param name="item">The file object</param>
    /// <param name="path">The path for the file</param>
    void OnFileSystemCreated(T item, string path);

    /// <summary>
    /// Occurs when a <see cref="T"/> is renamed.
    /// </summary>
    /// <param name="renamedItems">The file object</param>
    Task OnFileSystemRenamed(IDictionary<string, T> renamedItems);

    /// <summary>
    /// Occurs when a <see cref="T"/> is deleted.
    /// </summary>
    /// <param name="item">The file object</param>
    /// <param name="path">The path of the file</param>
    /// <param name="isFolder">Is a folder</param>
    Task OnFileSystemDeleted(T item, string path, bool isFolder);

    /// <summary>
    /// Occurs when a <see cref="T"/> is copied or moved using the OS Explorer
    /// </summary>
    /// <param name="copiedItems">The collection of files, key represents the existing old path and value the new path of the item</param>
    Task OnFileSystemCopied(IDictionary<string, string> copiedItems);
  }
}
