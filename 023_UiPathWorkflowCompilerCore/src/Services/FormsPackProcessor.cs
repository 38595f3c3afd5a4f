/*
 * Finds forms in a workflow project and its packages. When any are found, it tags the package
 * settings and, unless turned off, saves the generated forms runtime info. The repository is
 * created once per processor, and each ExecuteAsync call adds the project folder to it before
 * generating.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Forms.Shared.Services;
using UiPath.Studio.Forms.Shared.Services.Interfaces;

namespace UiPath.WorkflowCompiler.Core.Services;
internal sealed class FormsPackProcessor : IFormsPackProcessor
{
    private readonly IFileSystem _fileSystem;
    private readonly IFormsRepository _formsRepository;
    private readonly IFormsRuntimeInfoGeneratorService _runtimeInfoGenerator;

    public bool ConfigHasFormsRuntimeData { get; set; } = true;

    public FormsPackProcessor(global::UiPath.Studio.Forms.Shared.Services.FormsFolderSource.Factory folderScannerFactory, IFormsRuntimeInfoGeneratorService runtimeInfoGenerator, IFileSystem fileSystem)
    {
        _formsRepository = new FormsRepositoryService(folderScannerFactory, false);
        _runtimeInfoGenerator = runtimeInfoGenerator;
        _fileSystem = fileSystem;
    }

    public async Task ExecuteAsync(IWorkflowProject project, IEnumerable<(string, string)> allPackages, IPackageTags? settings, string? runtimeBaseDirectory = null, string? runtimeInfoOutputDirectory = null)
    {
        _formsRepository.AddProjectFolder(project, allPackages, _fileSystem);
        // Paths are resolved against runtimeBaseDirectory when it is given, else against the
        // project directory.
        var runtimeInfo = _runtimeInfoGenerator.Generate(_formsRepository, runtimeBaseDirectory ?? project.ProjectDirectory);

        if (!runtimeInfo.HasForms())
        {
            return;
        }

        // Tagging still happens when ConfigHasFormsRuntimeData is false; only the save below is
        // skipped.
        settings?.AddTag("UiPathForms");

        if (!ConfigHasFormsRuntimeData)
        {
            return;
        }

        // Output goes to runtimeInfoOutputDirectory, falling back to the project's generated
        // content directory.
        _runtimeInfoGenerator.Save(runtimeInfoOutputDirectory ?? project.GeneratedContentDirectory, runtimeInfo);
    }
}
