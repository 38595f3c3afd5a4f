/*
 * Keeps an in-memory lookup from project item paths to ProjectFileInfo entries. Each item is
 * stored under two keys: its file name, and that name joined to the project directory. Keys are
 * lowercased and use forward slashes, so a lookup ignores case and separator style. Init sets the
 * directory that full-path keys depend on, clears the map and loads the project's design-time file
 * info collection.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Studio.Workflow.Shared.Project;

public sealed class ProjectFileInfoCache
{
    private readonly IFileSystem _fileSystem;

    private readonly Dictionary<string, ProjectFileInfo> _fileInfoMap = new();
    private string _projectDirectory = string.Empty;

    public ProjectFileInfoCache(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public void AddFile(ProjectFileInfo item)
    {
        // Example: with directory C:\Proj and file name Sub\Main.xaml, the keys are
        // "c:/proj/sub/main.xaml" and "sub/main.xaml". While the directory is empty, combining
        // leaves the name unchanged, so both keys coincide.
        _fileInfoMap[GetFullPathKey(_projectDirectory, item)] = item;
        _fileInfoMap[GetRelativePathKey(item)] = item;
    }

    public void RemoveFile(ProjectFileInfo item)
    {
        _fileInfoMap.Remove(GetFullPathKey(_projectDirectory, item));
        _fileInfoMap.Remove(GetRelativePathKey(item));
    }

    public ProjectFileInfo GetFileInfo(string projectItemPath)
    {
        // A path that matches neither key form gives null.
        _fileInfoMap.TryGetValue(NormalizeFileInfoPath(projectItemPath), out ProjectFileInfo fileInfo);
        return fileInfo;
    }

    public void Init(IWorkflowProject project)
    {
        _fileInfoMap.Clear();
        _projectDirectory = project?.ProjectDirectory ?? string.Empty;

        var initialFileInfoCollection = project?.DesignOptions?.FileInfoCollection;
        if(initialFileInfoCollection is null)
        {
            return;
        }

        // With no project directory nothing is loaded, even if a collection exists, and the map
        // stays empty.
        if(string.IsNullOrEmpty(_projectDirectory))
        {
            return;
        }

        foreach(var item in initialFileInfoCollection)
        {
            AddFile(item);
        }
    }

    private string GetFullPathKey(string projectDirectory, ProjectFileInfo item)
    {
        return NormalizeFileInfoPath(_fileSystem.Path.Combine(projectDirectory, item.FileName));
    }

    private string GetRelativePathKey(ProjectFileInfo item)
    {
        return NormalizeFileInfoPath(item.FileName);
    }

    private static string NormalizeFileInfoPath(string path)
    {
        return path?.ToLowerInvariant().Replace('\\', '/');
    }
}
