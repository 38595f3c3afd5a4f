/*
 * Holds the workflow-level and project-level containers of the inspection model. A WorkflowModel
 * carries one file's root activity, arguments and imported namespaces. The reader fills it and
 * keeps the caller's project summary unchanged. A ProjectModel groups workflows with project data
 * such as dependencies and entry points. Every collection starts empty rather than null, so
 * consumers can enumerate them without checks.
 */
using System.Collections.Generic;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Analyzer.Inspection;

public sealed class WorkflowModel : IWorkflowModel
{
    public string DisplayName { get; set; }
    /// <summary>
    /// Relative to the project's Directory. When there is no project or no directory, this holds
    /// just the file name.
    /// </summary>
    public string RelativePath { get; set; }
    /// <summary>The workflow file's full path, where its messages point.</summary>
    public string FilePath { get; set; }
    /// <summary>
    /// Null when the file yields no root activity.
    /// </summary>
    public IActivityModel Root { get; set; }
    /// <summary>
    /// These are the workflow's own arguments. The reader also passes them into every activity's
    /// context.
    /// </summary>
    public IReadOnlyCollection<IArgumentModel> Arguments { get; set; } = [];
    /// <summary>
    /// Names come from the loaded activity's text-expression imports, or the list is empty when
    /// none are reported.
    /// </summary>
    public IReadOnlyCollection<string> ImportedNamespaces { get; set; } = [];
    public IProjectSummary Project { get; set; }
    public IReadOnlyCollection<string> Assemblies { get; set; } = [];
    public ITriggerModel TriggerModel { get; set; }

    public override string ToString() => DisplayName;
}

public sealed class ProjectSummaryModel : IProjectSummary
{
    public string DisplayName { get; set; }
    /// <summary>
    /// The reader makes workflow paths relative to this directory.
    /// </summary>
    public string Directory { get; set; }
    public string ProjectFilePath { get; set; }
    public string EntryPointName { get; set; }
    public IReadOnlyCollection<string> EntryPoints { get; set; } = [];
    public string ExpressionLanguage { get; set; }
    public string ProjectOutputType { get; set; }
    public string ProjectProfileType { get; set; }
    public string AutomationHubIdeaUrl { get; set; }
    public bool SupportsPersistence { get; set; }
    public IReadOnlyCollection<UiPath.Studio.Activities.Api.Analyzer.InspectionObjects.ITemplateModel> Templates { get; set; } = [];
    public IReadOnlyCollection<string> Tags { get; set; } = [];
    public IReadOnlyCollection<IPackageReference> PackageReferences { get; set; } = [];
}

public sealed class ProjectModel : IProjectModel
{
    public string DisplayName { get; set; }
    public IProjectSummary Project { get; set; }
    public string EntryPointName { get; set; }
    public IReadOnlyCollection<string> EntryPoints { get; set; } = [];
    public IReadOnlyCollection<IWorkflowModel> Workflows { get; set; } = [];
    public IReadOnlyCollection<IWorkflowModel> SkippedWorkflows { get; set; } = [];
    public IReadOnlyCollection<ICodeSourceFileModel> CodeSourceFiles { get; set; } = [];
    public IReadOnlyCollection<IDependency> Dependencies { get; set; } = [];
    public IObjectBrowserSummary ObjectBrowserSummary { get; set; }
}

public sealed class PackageReferenceModel : IPackageReference
{
    public string Name { get; set; }
    /// <summary>
    /// Always equal to Name, so the reference displays under its package id.
    /// </summary>
    public string DisplayName => Name;
    public string Version { get; set; }
    public IReadOnlyCollection<string> Assemblies { get; set; } = [];
}
