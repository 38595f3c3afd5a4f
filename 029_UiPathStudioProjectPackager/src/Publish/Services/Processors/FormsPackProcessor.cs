/*
 * Generates forms runtime data for a project before it is packed. The project folder is registered
 * with a forms repository, and runtime info is generated from it. If no forms are found, nothing
 * changes and null is returned. Otherwise the publish settings get the "UiPathForms" tag and, when
 * enabled, the runtime file is saved into the project directory. The returned disposable deletes
 * that file, so the caller disposes it once packing is done.
 */
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services.Processors;

internal sealed class FormsPackProcessor : IFormsPackProcessor
{
    private readonly IFileSystem _fileSystem;

    private readonly IFormsRepository _formsRepository;
    private readonly IFormsRuntimeInfoGeneratorService _runtimeInfoGenerator;

    /// <summary>
    /// When false, a project with forms is still tagged, but no runtime file is written and
    /// SetupAsync returns null.
    /// </summary>
    public bool ConfigHasFormsRuntimeData { get; set; } = true;

    public FormsPackProcessor(
        FormsFolderSource.Factory folderScannerFactory,
        IFormsRuntimeInfoGeneratorService runtimeInfoGenerator,
        IFileSystem fileSystem)
    {
        _formsRepository = new FormsRepositoryService(folderScannerFactory, false);
        _runtimeInfoGenerator = runtimeInfoGenerator;
        _fileSystem = fileSystem;
    }

    public async Task<IDisposable> SetupAsync(IWorkflowProjectModel workflowProject, ProjectPublishSettings settings)
    {
        _formsRepository.AddProjectFolder(workflowProject, _fileSystem);

        var targetFolder = workflowProject.Directory;
        var runtimeInfo = _runtimeInfoGenerator.Generate(_formsRepository, targetFolder);

        if (!runtimeInfo.HasForms())
            return null;

        settings.AddTag("UiPathForms");

        if (!ConfigHasFormsRuntimeData)
            return null;

        _runtimeInfoGenerator.Save(targetFolder, runtimeInfo);

        // The path is looked up again at cleanup time. A failed delete is only traced, so
        // disposing never throws.
        return new DisposableAction(() => TryDeleteGeneratedFile(_fileSystem, _runtimeInfoGenerator.GetFormsRuntimeFilePath(targetFolder)));
    }

    internal static void RegisterFormsTypes(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IFormsPackProcessor, FormsPackProcessor>(RegistrationType.Singleton);
        ServiceRegistry.RegisterServices(serviceLocator);
    }

    private static void TryDeleteGeneratedFile(IFileSystem fileSystem, string filePath)
    {
        try
        {
            fileSystem.File.Delete(filePath);
        }
        catch (Exception ex)
        {
            // Tracing the exception lets a leftover generated file stay on disk without breaking
            // the publish.
            ex.Trace();
        }
    }
}
