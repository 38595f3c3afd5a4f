/*
 * Reads the runtime mappings stored under a package folder. A null or empty path, or a missing
 * mapping file, gives an empty array rather than an error. Otherwise the whole file is
 * deserialized with Json.NET, and its Mappings list is returned.
 */
using System.IO.Abstractions;
using Newtonsoft.Json;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Workflow.Shared.Interfaces;

namespace UiPath.Studio.Workflow.Shared.Services;

public sealed class RuntimeMappingReader : IRuntimeMappingReader
{
    private const string RuntimeMappingFolder = "content";
    private readonly IFileSystem _fileSystem;

    public RuntimeMappingReader(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public IList<Mapping> GetMappings(string path)
    {
        if(string.IsNullOrEmpty(path))
        {
            return Array.Empty<Mapping>();
        }

        // Example: path C:\pkg resolves to C:\pkg\content\Runtime.Mapping.json.
        var pathMappings = _fileSystem.Path.Combine(path, RuntimeMappingFolder, "Runtime.Mapping.json");
        if(!_fileSystem.File.Exists(pathMappings))
        {
            return Array.Empty<Mapping>();
        }

        using StreamReader reader = _fileSystem.File.OpenText(pathMappings);
        var mappings = JsonConvert.DeserializeObject<RuntimeMappings>(reader.ReadToEnd());
        return mappings.Mappings;
    }
}
