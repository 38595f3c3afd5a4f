/*
 * Writes apps.json, holding only the app id, into the project's generated-content directory. It
 * then returns itself as the descriptor entry packed at content/apps.json. A non-app project gets
 * no file and a null entry, so it adds nothing to the descriptor.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Files;

internal class AppsFile : IPackageDescriptorFile, IPackageDescriptorEntry
{
    private IPackageDescriptorSerializer _serializer;
    private IFileSystem _fileSystem;

    public AppsFile(IPackageDescriptorSerializer _serializer, IFileSystem _fileSystem)
    {
        this._serializer = _serializer;
        this._fileSystem = _fileSystem;
        PropertyName = "apps.json";
    }

    /// <inheritdoc />
    public string PropertyName { get; }

    /// <inheritdoc />
    public string PackageFilePath => $"content/{PropertyName}";

    /// <inheritdoc />
    public async Task<IPackageDescriptorEntry?> Generate(IWorkflowProject project)
    {
        if (!project.IsApp)
        {
            return null;
        }

        var dto = new AppFileDto()
        {
            AppId = project.AppId!,
        };

        var filePath = _fileSystem.Path.Combine(project.GeneratedContentDirectory, this.PropertyName);

        await _serializer.SerializeAsync(filePath, dto);

        return this;
    }

    /// <summary>
    /// A private shape, so the written file holds exactly one property.
    /// </summary>
    private class AppFileDto
    {
        public required string AppId { get; set; }
    }
}
