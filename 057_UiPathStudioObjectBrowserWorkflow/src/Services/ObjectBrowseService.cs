using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UiPath.Studio.ObjectBrowser.Core.Interfaces;
using UiPath.Studio.Plugin.Workflow.Contracts.ObjectBrowser.Models;

namespace UiPath.Studio.ObjectBrowser.Workflow.Services;

/// <summary>
/// Reads an object repository from disk. Each object is a folder under <c>.objects</c> holding a
/// <c>.metadata</c> file (the object's fields as JSON); the folders inside it are its children, so an
/// object that names no parent gets the reference of the folder around it. Folders without a
/// <c>.metadata</c> file (the images beside the objects) hold no objects.
/// </summary>
public class ObjectBrowseService : IObjectBrowseService
{
    private const string ObjectsFolderName = ".objects";
    private const string MetadataFileName = ".metadata";

    private readonly IFileSystem _fileSystem;
    private readonly ConcurrentDictionary<string, LibrarySourceModelDirectoryMonitor> _monitors = new(StringComparer.OrdinalIgnoreCase);

    public ObjectBrowseService(IFileSystem fileSystem, IActivityObjectInspector activityObjectInspector = null)
    {
        _fileSystem = fileSystem;
    }

    public LibrarySourceModel GetSource(string projectDirectory)
    {
        return new LibrarySourceModel(_fileSystem.Path.Combine(projectDirectory, ObjectsFolderName));
    }

    public LibrarySourceModelDirectoryMonitor GetMonitoredSource(string projectDirectory)
    {
        return _monitors.GetOrAdd(projectDirectory, directory => new LibrarySourceModelDirectoryMonitor(GetSource(directory)));
    }

    public Task<IEnumerable<ObjectModel>> GetObjectsMetadataRecursiveAsync(LibrarySourceModel source)
    {
        var objects = new List<ObjectModel>();
        if (_fileSystem.Directory.Exists(source.Path))
        {
            ReadObjects(source.Path, null, objects);
        }

        return Task.FromResult<IEnumerable<ObjectModel>>(objects);
    }

    private void ReadObjects(string directory, string parentReference, List<ObjectModel> objects)
    {
        foreach (var objectDirectory in _fileSystem.Directory.GetDirectories(directory).OrderBy(d => d, StringComparer.Ordinal))
        {
            var metadataPath = _fileSystem.Path.Combine(objectDirectory, MetadataFileName);
            if (!_fileSystem.File.Exists(metadataPath))
            {
                continue;
            }

            var objectModel = JsonConvert.DeserializeObject<ObjectModel>(_fileSystem.File.ReadAllText(metadataPath));
            objectModel.ParentRef ??= parentReference;
            objects.Add(objectModel);
            ReadObjects(objectDirectory, objectModel.Reference, objects);
        }
    }
}
