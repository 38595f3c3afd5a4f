/*
 * Extends the base file-system contract with an editing check for one path. The check can return
 * several results, each saying whether editing is allowed and why.
 */
using System.Collections.Generic;
using System.IO.Abstractions;

namespace UiPath.Studio.Contracts.FileSystem
{
  public interface IIsEditingAllowedResult
  {
    bool IsEditingAllowed { get; }

    string Reason { get; }
  }

  public interface IFileSystemOperations : IFileSystemOperationsBase
  {
    IEnumerable<IIsEditingAllowedResult> IsEditingAllowed(FileSystemInfoBase path);
  }
}
