/*
 * Builds package-descriptor.json in the project's generated content directory. Each registered
 * descriptor-file provider is asked in turn for an entry, null results are dropped, and the rest
 * become a map from property name to package file path that the serializer writes out.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.ProjectPackager.Packager.PackageDescriptor;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

internal class PackageDescriptorGenerator : IPackageDescriptorGenerator
{
    private const string PackageDescriptorFile = "package-descriptor.json";
    private readonly IEnumerable<IPackageDescriptorFile> _packageDescriptorFiles;
    private readonly IPackageDescriptorSerializer _serializer;
    private readonly IFileSystem _fileSystem;

    public PackageDescriptorGenerator(IEnumerable<IPackageDescriptorFile> _packageDescriptorFiles,
        IPackageDescriptorSerializer _serializer,
        IFileSystem _fileSystem)
    {
        this._packageDescriptorFiles = _packageDescriptorFiles;
        this._serializer = _serializer;
        this._fileSystem = _fileSystem;
    }

    public async Task GeneratePackageDescriptor(IWorkflowProject project)
    {
        var entries = await GenerateFileEntries(project);

        var packageDescriptor = new PackageDescriptorDto
        {
            Files = entries.ToDictionary(e => e.PropertyName, e => e.PackageFilePath)
        };

        try
        {
            var packageDescriptorFile = _fileSystem.Path.Combine(project.GeneratedContentDirectory, PackageDescriptorFile);
            await _serializer.SerializeAsync(packageDescriptorFile, packageDescriptor);
        }
        catch (Exception e)
        {
            // Any failure while building the path or serializing is traced, then replaced by a
            // CriticalException that does not carry the original as its inner exception.
            e.Trace();
            throw new CriticalException("Failed to generate the package-descriptor.json file.");
        }
    }

    private async Task<IReadOnlyCollection<IPackageDescriptorEntry>> GenerateFileEntries(IWorkflowProject project)
    {
        var entries = new List<IPackageDescriptorEntry>();
        // Providers run one after another in enumeration order, each awaited before the next; for
        // example, three providers where the second returns null give two entries.
        foreach (var packageDescriptorFile in _packageDescriptorFiles)
        {
            var entry = await packageDescriptorFile.Generate(project);
            if (entry is not null)
            {
                entries.Add(entry);
            }
        }

        return entries;
    }
}
