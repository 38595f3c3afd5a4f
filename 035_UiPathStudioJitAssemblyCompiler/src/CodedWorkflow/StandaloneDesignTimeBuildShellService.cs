/*
 * Looks up the assembly that a design-time build stored for a workflow project, returning it as a
 * zero- or one-item sequence. Path lookups go through the injected directory provider, and path
 * building goes through the injected file system abstraction.
 */
using UiPath.Project;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Shared;
using System.IO.Abstractions;
using UiPath.Studio.CodedWorkflow.Shared.Utils;

namespace UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;

public class StandaloneDesignTimeBuildShellService : IDesignTimeBuildShellService
{
    private readonly ICodedWorkflowDirectoryProviderService _codedWorkflowDirectoryProviderService;
    private readonly IFileSystem _fileSystem;

    public StandaloneDesignTimeBuildShellService(
        ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService,
        IFileSystem fileSystem)
    {
        _codedWorkflowDirectoryProviderService = codedWorkflowDirectoryProviderService;
        _fileSystem = fileSystem;
    }

    /// <summary>
    /// Forwards to the IWorkflowProject overload through an `as` cast, so both entry points share
    /// one lookup.
    /// </summary>
    public IEnumerable<string> GetAssemblies(Studio.Contracts.IProject project) => GetAssemblies(project as IWorkflowProject);

    public IEnumerable<string> GetAssemblies(IWorkflowProject project)
    {
        // Legacy-framework projects get an empty sequence, and the directory provider is never
        // consulted for them.
        if (project.TargetFramework == TargetFramework.Legacy)
        {
            return [];
        }

        // Only the path half of the returned tuple is used; a null or empty path yields an empty
        // sequence, otherwise a single-item one.
        var (storedAssemblyPath, _) = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildAssemblyInfo(project.ProjectDirectory);
        return storedAssemblyPath.IsNullOrEmpty()
            ? []
            : [storedAssemblyPath];
    }

    private string CreateDesignTimeBuildCandidate(IWorkflowProject project)
    {
        var designTimeBuildDirectory = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildDirectory(project.ProjectDirectory);
        var assemblyFileName = JITUtilities.GenerateAssemblyName(project.Name);
        // A fresh GUID in "N" format (32 hex digits, no hyphens) names a new subfolder per call,
        // so two candidates never share a directory; the file inside is the generated assembly
        // name plus ".dll".
        var candidateDirectory = _fileSystem.Path.Combine(designTimeBuildDirectory, Guid.NewGuid().ToString("N"));
        return _fileSystem.Path.Combine(candidateDirectory, $"{assemblyFileName}.dll");
    }
}
