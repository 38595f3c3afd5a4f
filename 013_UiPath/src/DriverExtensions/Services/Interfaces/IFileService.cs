/*
 * Puts the file-existence check behind an interface that can be swapped.
 */
namespace UiPath.DriverExtensions.Services.Interfaces
{
    public interface IFileService
    {
        bool FileExists(string filePath);
    }
}
