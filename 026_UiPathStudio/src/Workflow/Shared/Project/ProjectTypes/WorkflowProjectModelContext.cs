/*
 * Groups five services supplied through the constructor into one object whose get-only properties
 * cannot be reassigned, so callers can hand them around as a single dependency.
 */
using System.IO.Abstractions;
using UiPath.Studio.App.FileSystem.Interfaces;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;

namespace UiPath.Studio.Workflow.Shared.Project.ProjectTypes;

public sealed class WorkflowProjectModelContext
{
    /// <summary>
    /// Each argument is stored as given without null checks, so a null dependency shows up only
    /// when a consumer reads that property.
    /// </summary>
    public WorkflowProjectModelContext(
        IFileSystem fileSystem,
        IWebServiceFileManager webServiceFileManager,
        ILocalEntitiesService localEntitiesService,
        IGeneratedAssembliesShellService generatedAssembliesShellService,
        IFileSystemBackgroundEnumerator fileSystemEnumerator)
    {
        FileSystem = fileSystem;
        this.WebServiceFileManager = webServiceFileManager;
        this.LocalEntitiesService = localEntitiesService;
        this.GeneratedAssembliesShellService = generatedAssembliesShellService;
        this.FileSystemEnumerator = fileSystemEnumerator;
    }

    public IFileSystem FileSystem {get;}

    public IWebServiceFileManager WebServiceFileManager { get; }

    public ILocalEntitiesService LocalEntitiesService { get; }

    public IGeneratedAssembliesShellService GeneratedAssembliesShellService { get; }

    public IFileSystemBackgroundEnumerator FileSystemEnumerator { get; }
}
