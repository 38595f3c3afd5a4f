using System.IO.MemoryMappedFiles;

namespace UiPath.Studio.Contracts.Wrappers
{
    public interface IMemoryMappedFileService
    {
        IMemoryMappedFile OpenExisting(string mapName, MemoryMappedFileRights desiredAccessRights);

        /// <summary>
        /// Creates a new or opens an existing MemoryMappedFile.
        /// </summary>
        /// <param name="mapName">The name of the memory-mapped file.</param>
        /// <param name="capacity">The maximum size, in bytes, to allocate to the memory-mapped file. This parameter cannot be greater than Int64.MaxValue.</param>
        IMemoryMappedFile CreateOrOpen(string mapName, long capacity);

        /// <summary>
        /// Creates MemoryMappedFile from a file on disk
        /// </summary>
        /// <param name="filePath">The path of the file to map.</param>
        /// <param name="capacity">The maximum size, in bytes, to allocate to the memory-mapped file. This parameter cannot be greater than Int64.MaxValue.</param>
        IMemoryMappedFile CreateFromFile(string filePath, long capacity);
    }
}
