/*
 * Read side of a project wrapper: synchronous getters for path, name, id, profile, output type,
 * expression language and framework; async queries for workflows, entry points, assemblies, files
 * and packages; a few mutations; and lifecycle events, most of which have Raise counterparts on
 * IEditProjectWrapper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Plugin.Workflow.Shared;

namespace UiPath.Studio.Contracts
{
    public interface IProjectWrapper
    {
        IReadOnlyCollection<ParentDependency> Dependencies { get; }
        bool IsTemplate { get; }
        
        string GetProjectPath();
        OutputType GetOutputType();
        string GetProjectName();
        string GetProjectDescription();
        string GetProjectId();
        ProjectProfile GetProjectProfile();

        UiPath.Project.ExpressionLanguage GetExpressionLanguage();

        bool GetModernBehavior();

        UiPath.Shared.TargetFramework GetTargetFramework();

        Task<string> GetDefaultEntryPointLocation();

        Task<IReadOnlyList<string>> GetEntryPointWorkflows();

        Task<IReadOnlyList<string>> GetAllWorkflows();

        Task<IReadOnlyList<string>> GetReferencedAssemblies();

        Task<IEnumerable<string>> GetAllProjectFiles();
        /// <summary>
        /// Ignored files come back as a HashSet, and AddIgnoredFile returns a bool after adding one
        /// by document name.
        /// </summary>
        Task<HashSet<string>> GetAllIgnoredFiles();
        Task<bool> AddIgnoredFile(string documentName);

        Task<IEnumerable<ProjectFileInfo>> GetAllProjectFileInfos();

        Task<IEnumerable<TestCaseFileInfo>> GetAllTestCaseFileInfos();

        Task<IEnumerable<Packaging.ProjectPackage>> GetAllProjectPackages();

        string GetExecutionInstallDirectory();

        string GetLocalDataDirectory();

        bool HasGlobalVariables();

        Task<bool> IsEntryPoint(string workflowFilePath);

        Task TriggerProjectUpdated();

        /// <summary>
        /// The editing status defaults to EditingStatus.Edited when omitted.
        /// </summary>
        System.Threading.Tasks.Task AddTestCaseFileInfo(string destination, EditingStatus editingStatus = EditingStatus.Edited);

        /// <summary>
        /// Async here, while IEditProjectEntryPoints.AddEntryPoint with the same parameters is
        /// synchronous.
        /// </summary>
        Task<EntryPoint> AddEntryPoint(string filePath, Guid id);

        event EventHandler<EventArgs> ProjectDependenciesChanged;

        event EventHandler<ProjectEventArgs> ProjectClosing;

        event EventHandler<ProjectItemEventArgs> ProjectItemChanged;

        /// <summary>
        /// ProjectAvailable has no Raise method on IEditProjectWrapper, unlike the other four
        /// events.
        /// </summary>
        event EventHandler<EventArgs> ProjectAvailable;

        event EventHandler<EventArgs> ProjectLoaded;
    }
}
