/*
 * Produces entry-points.json by passing the project's entry points, generated-content directory,
 * file name and expression language to the entry-points generator. It then returns itself as the
 * descriptor entry at content/entry-points.json. Unlike the apps and bindings files it never
 * returns null, so every project gets this entry.
 */
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.EntryPoints;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Files;

internal class EntryPointsFile : IPackageDescriptorFile, IPackageDescriptorEntry
{
    private IEntryPointsFileGenerator _entryPointsFileGenerator;

    public EntryPointsFile(IEntryPointsFileGenerator _entryPointsFileGenerator)
    {
        this._entryPointsFileGenerator = _entryPointsFileGenerator;
        PropertyName = "entry-points.json";
    }

    /// <inheritdoc />
    public string PropertyName { get; }

    /// <inheritdoc />
    public string PackageFilePath => $"content/{PropertyName}";

    /// <inheritdoc />
    public async Task<IPackageDescriptorEntry> Generate(IWorkflowProject project)
    {
        await this._entryPointsFileGenerator.Generate(project.EntryPoints, project.GeneratedContentDirectory, PropertyName, project.ExpressionLanguage);
        return this;
    }
}
