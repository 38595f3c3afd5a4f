using System.Collections.Concurrent;
using System.IO.Abstractions;

namespace UiPath.Studio.App.FileSystem;

public sealed class FileSystemSnapshot
{
    private readonly ConcurrentDictionary<string, IReadOnlyCollection<DirectoryInfoBase>> _dirMap = new ();
    private readonly ConcurrentDictionary<string, IReadOnlyCollection<FileInfoBase>> _filesMap = new ();
    
    internal IReadOnlyCollection<DirectoryInfoBase> GetDirectories(string directory)
    {
        _dirMap.TryGetValue(directory, out var directories);
        return directories;
    }

    internal IReadOnlyCollection<string> GetDirectoriesMapAsFlatList() => _dirMap.Keys.ToList();
    
    internal IReadOnlyCollection<FileInfoBase> GetFiles(string directory)
    {
        _filesMap.TryGetValue(directory, out var files);
        return files;
    }
    
    internal void SetDirectories(string dirPath, DirectoryInfoBase[] subDirs) => _dirMap[dirPath] = subDirs;

    internal void SetFiles(string dirPath, FileInfoBase[] files) => _filesMap[dirPath] = files;
    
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
