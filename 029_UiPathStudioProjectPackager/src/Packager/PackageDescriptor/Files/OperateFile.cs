/*
 * Builds operate.json for every project. It maps the project's main entry, id, content type,
 * options, target framework and dependencies into an OperateFileDto. The descriptor serializer
 * writes that DTO into the generated-content directory, and the method returns itself as the entry
 * packed at content/operate.json. Two static helpers flatten the runtime and design options into
 * their DTOs.
 */
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.ProjectPackager.Packager.PackageDescriptor;
using UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Models;
using UiPath.Studio.ProjectPackager.Packager.Services.Interfaces;

namespace UiPath.Studio.ProjectPackager.Packager.PackageDescriptor.Files;

internal class OperateFile : IPackageDescriptorFile, IPackageDescriptorEntry
{
    private IPackageDescriptorSerializer _serializer;
    private IFileSystem _fileSystem;

    public OperateFile(IPackageDescriptorSerializer _serializer, IFileSystem _fileSystem)
    {
        this._serializer = _serializer;
        this._fileSystem = _fileSystem;
        PropertyName = "operate.json";
    }

    /// <inheritdoc />
    public string PropertyName { get; }

    /// <inheritdoc />
    public string PackageFilePath => $"content/{PropertyName}";

    /// <inheritdoc />
    public async Task<IPackageDescriptorEntry> Generate(IWorkflowProject project)
    {
        // Apps are marked Coded and every other project CodedWorkflow. TargetFramework is stored
        // as its ToString form. Dependencies become an id-to-version map, and ToDictionary throws
        // if two dependencies share an id, such as two entries for one package with different
        // versions.
        var dto = new OperateFileDto()
        {
            Main = project.Main,
            ContentType = project.IsApp ? ContentType.Coded : ContentType.CodedWorkflow,
            ProjectId = project.ProjectId,
            DesignOptions = ToDesignOptionsDto(project.DesignOptions),
            RuntimeOptions = ToRuntimeOptionsDto(project.RuntimeOptions),
            AutomationHubIdeaUrl = project.AutomationHubIdeaUrl,
            TargetFramework = project.TargetFramework.ToString(),
            Dependencies = project.Dependencies.ToDictionary(d => d.Id, d => d.Version),
        };

        var filePath = _fileSystem.Path.Combine(project.GeneratedContentDirectory, this.PropertyName);

        // The file is written before the entry is returned, so a returned entry means operate.json
        // is on disk.
        await this._serializer.SerializeAsync(filePath, dto);

        return this;
    }

    /// <summary>
    /// Copies the fields one to one. RobotVersion becomes its string form, or stays null when
    /// unset. runtimeOptions itself is used without a null check, so the project must provide
    /// runtime options.
    /// </summary>
    private static RuntimeOptionsDto ToRuntimeOptionsDto(RuntimeOptions runtimeOptions)
    {
        return new RuntimeOptionsDto()
        {
            IsNonProd = runtimeOptions.IsNonProd,
            IsAttended = runtimeOptions.IsAttended,
            RequiresUserInteraction = runtimeOptions.RequiresUserInteraction,
            RobotVersion = runtimeOptions.RobotVersion?.ToString(),
        };
    }

    /// <summary>
    /// A null designOptions gives the default ProjectProfile and a null FileInfoCollection, which
    /// replaces the DTO's empty-array default. Otherwise only file names are kept: two file infos
    /// become a two-element string array.
    /// </summary>
    private static DesignOptionsDto ToDesignOptionsDto(DesignOptions? designOptions)
    {
        return new DesignOptionsDto()
        {
            ProjectProfile = designOptions?.ProjectProfile ?? default,
            FileInfoCollection = designOptions?.FileInfoCollection?.Select(f => f.FileName).ToArray(),
        };
    }
}
