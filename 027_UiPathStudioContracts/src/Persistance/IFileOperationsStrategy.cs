/*
 * A strategy tests whether a path is a directory, and moves or deletes that path asynchronously.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Persistance
{
  public interface IFileOperationsStrategy
  {
    bool IsDirectory(string path);
    Task MoveAsync(string oldPath, string newPath);
    Task DeleteAsync(string path);
  }
}
