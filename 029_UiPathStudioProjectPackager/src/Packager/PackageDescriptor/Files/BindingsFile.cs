/*
 * Adds a bindings entry to the descriptor only when the project's bindings file already exists; it
 * writes nothing itself. Its key, bindings.json, differs from its package path,
 * content/bindings_v2.json.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Files;

internal class BindingsFile : IPackageDescriptorFile, IPackageDescriptorEntry
{
    private IFileSystem _fileSystem;

    public BindingsFile(IFileSystem _fileSystem)
    {
        this._fileSystem = _fileSystem;
        PropertyName = "bindings.json";
    }
    /// <inheritdoc />
    public string PropertyName { get; }

    /// <inheritdoc />
    public string PackageFilePath => "content/bindings_v2.json";

    /// <inheritdoc />
    public async Task<IPackageDescriptorEntry?> Generate(IWorkflowProject project)
    {
        // Presence alone decides the result; the file's contents are not read here.
        var isBindingsExist = _fileSystem.File.Exists(project.PackageBindingsFilePath);
        return isBindingsExist ? this : null;
    }
}
