/*
 * Exposes one flag saying whether default file-system operations are present.
 */
namespace UiPath.Studio.Contracts.FileSystem
{
  public interface IFileSystemOperationsInfo
  {
    bool HasDefaultFileSystemOperations { get; }
  }
}
