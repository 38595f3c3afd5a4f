/*
 * Answers file-existence checks for IFileService by calling File.Exists directly.
 */
using System.IO;
using UiPath.DriverExtensions.Services.Interfaces;

namespace UiPath.DriverExtensions.Services
{
    internal class FileService : IFileService
    {
        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }
    }
}
