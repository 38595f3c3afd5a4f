using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Shared;

namespace UiPath.Studio.Plugin.Workflow.Shared.Interfaces;

/// <summary>
/// Read-only view of the project being edited, along with its lifecycle events.
/// </summary>
public interface IProjectWrapper
{
    #region Events

    /// <summary>
    /// Raised after the project's dependencies were refreshed and dependencies changed.
    /// </summary>
    event EventHandler<EventArgs> ProjectDependenciesChanged;

    /// <summary>
    /// Raised after the project service has finished closing the project being edited, but
    /// before the project files are unbound.
    /// </summary>
    event EventHandler<ProjectEventArgs> ProjectClosing;

    /// <summary>
    /// Occurs when a project item is changed, like when a workflow file gets renamed.
    /// </summary>
    event EventHandler<ProjectItemEventArgs> ProjectItemChanged;

    /// <summary>
    /// Raised when Project model is available.
    /// </summary>
    event EventHandler<EventArgs> ProjectAvailable;

    /// <summary>
    /// Raised after the project service has finished loading the project being edited.
    /// </summary>
    event EventHandler<EventArgs> ProjectLoaded;
    #endregion

    #region Project Metadata

    /// <summary>
    /// The project's direct package dependencies.
    /// </summary>
    IReadOnlyCollection<ParentDependency> Dependencies { get; }

    bool IsTemplate { get; }

    string GetProjectPath();

    OutputType GetOutputType();

    string GetProjectName();

    string GetProjectDescription();

    string GetProjectId();

    ProjectProfile GetProjectProfile();

    ExpressionLanguage GetExpressionLanguage();

    bool GetModernBehavior();

    TargetFramework GetTargetFramework();

    #endregion

    #region Project Items

    Task<IReadOnlyList<string>> GetEntryPointWorkflows();

    Task<IReadOnlyList<string>> GetAllWorkflows();

    Task<IReadOnlyList<string>> GetReferencedAssemblies();

    Task<IEnumerable<string>> GetAllProjectFiles();

    /// <summary>
    /// Returns a mutable set, so callers may change the collection that is returned.
    /// </summary>
    Task<HashSet<string>> GetAllIgnoredFiles();

    /// <summary>
    /// The returned flag reports the outcome of the add.
    /// </summary>
    Task<bool> AddIgnoredFile(string documentName);

    Task<IEnumerable<ProjectFileInfo>> GetAllProjectFileInfos();

    Task<IEnumerable<TestCaseFileInfo>> GetAllTestCaseFileInfos();

    Task<IEnumerable<ProjectPackage>> GetAllProjectPackages();

    #endregion

    #region Project Execution Configuration

    string GetExecutionInstallDirectory();

    bool HasGlobalVariables();

    #endregion

    #region Project API

    Task<bool> IsEntryPoint(string workflowFilePath);

    Task TriggerProjectUpdated();

    /// <summary>
    /// Registers a test case file; the editing status defaults to Document.
    /// </summary>
    Task AddTestCaseFileInfo(string destination, EditingStatus editingStatus = EditingStatus.Document);

    /// <summary>
    /// Registers a file as an entry point under the given id.
    /// </summary>
    Task<EntryPoint> AddEntryPoint(string filePath, Guid id);

    #endregion
}
