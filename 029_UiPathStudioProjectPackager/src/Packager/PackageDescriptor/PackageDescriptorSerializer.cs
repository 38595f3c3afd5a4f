/*
 * Writes a package descriptor document (package-descriptor.json and the files it lists) as indented
 * JSON with camel-case property names, creating the file's folder when it is missing.
 */
using System.IO.Abstractions;
using System.Text.Json;
using System.Threading.Tasks;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor;

internal class PackageDescriptorSerializer : IPackageDescriptorSerializer
{
    private static readonly JsonSerializerOptions Options = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = true
    };

    private readonly IFileSystem _fileSystem;

    public PackageDescriptorSerializer(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public async Task SerializeAsync<T>(string filePath, T packageDescriptor)
    {
        _fileSystem.Directory.CreateDirectory(_fileSystem.Path.GetDirectoryName(filePath));
        await using var stream = _fileSystem.File.Create(filePath);
        await JsonSerializer.SerializeAsync(stream, packageDescriptor, Options);
    }
}
