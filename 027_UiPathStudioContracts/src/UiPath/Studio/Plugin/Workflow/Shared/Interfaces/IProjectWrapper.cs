/*
 * Project view for workflow plugins: synchronous getters for metadata such as name, id, profile,
 * expression language and target framework; task-based queries over workflows, assemblies, files,
 * test cases and packages; a few task-based mutators; and events for project lifecycle and item
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.Plugin.Workflow.Shared.Interfaces
{
    public interface IProjectWrapper
    {
        event EventHandler<EventArgs> ProjectDependenciesChanged;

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

        Task<IReadOnlyList<string>> GetEntryPointWorkflows();
        Task<IReadOnlyList<string>> GetAllWorkflows();
        Task<IReadOnlyList<string>> GetReferencedAssemblies();
        Task<IEnumerable<string>> GetAllProjectFiles();
        /// <summary>
        /// A HashSet lets callers test membership directly; AddIgnoredFile reports its outcome as a
        /// bool.
        /// </summary>
        Task<HashSet<string>> GetAllIgnoredFiles();
        Task<bool> AddIgnoredFile(string documentName);
        Task<IEnumerable<ProjectFileInfo>> GetAllProjectFileInfos();
        Task<IEnumerable<TestCaseFileInfo>> GetAllTestCaseFileInfos();
        Task<IEnumerable<ProjectPackage>> GetAllProjectPackages();
        string GetExecutionInstallDirectory();
        bool HasGlobalVariables();
        Task<bool> IsEntryPoint(string workflowFilePath);

        /// <summary>
        /// ProjectClosing carries ProjectEventArgs and ProjectItemChanged carries
        /// ProjectItemEventArgs, while availability and loading use plain EventArgs.
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectClosing;
        event EventHandler<ProjectItemEventArgs> ProjectItemChanged;
        event EventHandler<EventArgs> ProjectAvailable;
        event EventHandler<EventArgs> ProjectLoaded;
        Task TriggerProjectUpdated();
        /// <summary>
        /// EditingStatus defaults to Created when the caller omits it.
        /// </summary>
        Task AddTestCaseFileInfo(string destination, EditingStatus editingStatus = EditingStatus.Created);
        /// <summary>
        /// The caller supplies the Guid; the EntryPoint comes back asynchronously.
        /// </summary>
        Task<EntryPoint> AddEntryPoint(string filePath, Guid id);
    }
}
