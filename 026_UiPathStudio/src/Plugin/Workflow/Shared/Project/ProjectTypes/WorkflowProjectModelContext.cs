/*
 * Bundles five services that are handed together to workflow project model code. The constructor
 * stores each one as given, with no null checks. The properties are get-only, so a context keeps
 * the same services for its whole lifetime.
 */
using System.IO.Abstractions;
using UiPath.Studio.App.FileSystem.Interfaces;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;

namespace UiPath.Studio.Plugin.Workflow.Shared.Project.ProjectTypes;

public sealed class WorkflowProjectModelContext
{
    /// <summary>
    /// All five dependencies are required parameters; none has a default value.
    /// </summary>
    public WorkflowProjectModelContext(
        IFileSystem fileSystem,
        IWebServiceFileManager webServiceFileManager,
        ILocalEntitiesService localEntitiesService,
        IGeneratedAssembliesShellService generatedAssembliesShellService,
        IFileSystemBackgroundEnumerator fileSystemEnumerator)
    {
        FileSystem = fileSystem;
        WebServiceFileManager = webServiceFileManager;
        LocalEntitiesService = localEntitiesService;
        GeneratedAssembliesShellService = generatedAssembliesShellService;
        FileSystemEnumerator = fileSystemEnumerator;
    }

    public IFileSystem FileSystem { get; }
    public IWebServiceFileManager WebServiceFileManager { get; }
    public ILocalEntitiesService LocalEntitiesService { get; }
    public IGeneratedAssembliesShellService GeneratedAssembliesShellService { get; }
    public IFileSystemBackgroundEnumerator FileSystemEnumerator { get; }
}
