/*
 * Minimal IProjectWrapper whose only working members are GetExecutionInstallDirectory, which
 * returns a fixed string, and GetReferencedAssemblies, which returns an empty list. Every other
 * member throws NotImplementedException, and no code in the class raises the declared events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

internal class NoOpProjectWrapper : IProjectWrapper
{
    /// <summary>
    /// These events satisfy the interface only; nothing in this class invokes them, so subscribers
    /// are never called.
    /// </summary>
    public event EventHandler<ProjectEventArgs> ProjectClosing;
    public event EventHandler<ProjectItemEventArgs> ProjectItemChanged;
    public event EventHandler<EventArgs> ProjectAvailable;
    public event EventHandler<EventArgs> ProjectLoaded;
    public event EventHandler<EventArgs> ProjectDependenciesChanged;

    /// <summary>
    /// Throws at the call itself, before any Task exists, so callers see the exception even if they
    /// never await the result.
    /// </summary>
    public Task<IReadOnlyList<string>> GetAllCSharpFiles() => throw new NotImplementedException();

    public Task<IEnumerable<string>> GetAllProjectFiles() => throw new NotImplementedException();

    public Task<HashSet<string>> GetAllIgnoredFiles() => throw new NotImplementedException();

    public Task<bool> AddIgnoredFile(string documentName) => throw new NotImplementedException();

    public Task<IEnumerable<ProjectFileInfo>> GetAllProjectFileInfos() => throw new NotImplementedException();

    public Task<IEnumerable<TestCaseFileInfo>> GetAllTestCaseFileInfos() => throw new NotImplementedException();

    public Task<IEnumerable<ProjectPackage>> GetAllProjectPackages() => throw new NotImplementedException();

    public Task<IReadOnlyList<string>> GetAllWorkflows() => throw new NotImplementedException();

    public Task<string> GetDefaultEntryPointLocation() => throw new NotImplementedException();

    public Task<IReadOnlyList<string>> GetEntryPointWorkflows() => throw new NotImplementedException();

    public string GetExecutionInstallDirectory()
    {
        // nameof yields the fixed text GetExecutionInstallDirectory, so callers receive a
        // non-empty string instead of an exception; it names no real directory.
        return nameof(GetExecutionInstallDirectory);
    }

    public ExpressionLanguage GetExpressionLanguage() => throw new NotImplementedException();

    public bool GetModernBehavior() => throw new NotImplementedException();

    public UiPath.Project.ProjectData.OutputType GetOutputType() => throw new NotImplementedException();

    public string GetProjectName() => throw new NotImplementedException();

    public string GetProjectPath() => throw new NotImplementedException();

    public UiPath.Project.ProjectData.ProjectProfile GetProjectProfile() => throw new NotImplementedException();

    public Task<IReadOnlyList<string>> GetReferencedAssemblies()
    {
        // A completed task holding an empty collection, so code enumerating referenced assemblies
        // sees none rather than failing.
        return Task.FromResult<IReadOnlyList<string>>([]);
    }

    public TargetFramework GetTargetFramework() => throw new NotImplementedException();

    public bool HasGlobalVariables() => throw new NotImplementedException();

    public Task TriggerProjectUpdated() => throw new NotImplementedException();

    /// <summary>
    /// The getter throws on every read, including a read made only to check for null.
    /// </summary>
    public IReadOnlyCollection<UiPath.Studio.Plugin.Workflow.Shared.ParentDependency> Dependencies
        => throw new NotImplementedException();

    public Task<bool> IsEntryPoint(string workflowFilePath) => throw new NotImplementedException();

    public string GetProjectId() => throw new NotImplementedException();

    public string GetProjectDescription() => throw new NotImplementedException();

    /// <summary>
    /// Because the method is async, the NotImplementedException is stored in the returned task and
    /// surfaces when the task is awaited, not at the call, unlike the non-async members that throw
    /// immediately.
    /// </summary>
    public async Task AddTestCaseFileInfo(string destination, EditingStatus editingStatus = EditingStatus.NotSpecified) => throw new NotImplementedException();

    public Task<UiPath.Project.ProjectData.EntryPoint> AddEntryPoint(string filePath, Guid id) => throw new NotImplementedException();
    public bool IsTemplate => throw new NotImplementedException();
    public string GetLocalDataDirectory() => throw new NotImplementedException();
}
