/*
 * Holds one scan result as two concurrent maps keyed by directory full path, one to its
 * subdirectories and one to its files, since several scanning workers write at once. Lookups
 * return null for a directory not in a map, which the enumerator treats as a cache miss.
 */
using System.Collections.Concurrent;
using System.IO.Abstractions;

namespace UiPath.Studio.App.FileSystem;

public sealed class FileSystemSnapshot
{
    private readonly ConcurrentDictionary<string, IReadOnlyCollection<IDirectoryInfo>> _dirMap = new ();
    private readonly ConcurrentDictionary<string, IReadOnlyCollection<IFileInfo>> _filesMap = new ();
    
    internal IReadOnlyCollection<IDirectoryInfo> GetDirectories(string directory)
    {
        _dirMap.TryGetValue(directory, out var directories);
        return directories;
    }

    internal IReadOnlyCollection<string> GetDirectoriesMapAsFlatList() => _dirMap.Keys.ToList();
    
    internal IReadOnlyCollection<IFileInfo> GetFiles(string directory)
    {
        _filesMap.TryGetValue(directory, out var files);
        return files;
    }
    
    /// <summary>
    /// A later call for the same path replaces the earlier list.
    /// </summary>
    internal void SetDirectories(string dirPath, IDirectoryInfo[] subDirs) => _dirMap[dirPath] = subDirs;

    internal void SetFiles(string dirPath, IFileInfo[] files) => _filesMap[dirPath] = files;
    
    internal string[] GetAllFiles()
    {
        return _filesMap
            .SelectMany(kv => kv.Value)
            .Select(f => f.FullName)
            .ToArray();
    }

    internal string[] GetAllVisibleFiles()
    {
        return _filesMap
            .SelectMany(kv => kv.Value)
            .Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden))
            .Select(f => f.FullName)
            .ToArray();
    }
}
