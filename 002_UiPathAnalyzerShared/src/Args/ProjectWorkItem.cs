/*
 * Describes one project for an analysis run: its location and identity, output and runtime
 * options, package and web service references, the files to analyze as WorkItems, and named sets
 * of files and metadata. Because it derives from WorkItem, it can be passed wherever a WorkItem is
 * accepted, such as JobCompleted.
 */
using System.Collections.Generic;
using System;
using UiPath.Shared;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts;

namespace UiPath.Analyzer.Shared.Args
{
    [Serializable]
    public sealed class ProjectWorkItem : WorkItem
    {
        public string Directory { get; set; }
        public string DisplayName { get; set; }
        public string EntryPoint { get; set; }
        public string ProjectOutputType { get; set; }
        public string ProjectProfileType { get; set; }
        public string ExpressionLanguage { get; set; }
        public bool RequiresUserInteraction { get; set; }
        public bool SupportsPersistence { get; set; }
        public bool HasModernBehavior { get; set; }
        public string ExceptionHandlerWorkflow { get; set; }
        public PackageReference[] PackageReferences { get; set; }
        public AnalyzerWebServiceReference[] WebServices { get; set; }
        public WorkItem[] Files { get; set; }
        /// <summary>
        /// The file-name sets default to empty case-insensitive HashSets, so membership tests
        /// ignore case until a caller assigns a different collection.
        /// </summary>
        public IReadOnlyCollection<string> EntryPoints { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Defaults to an empty array, so lookups in this set are neither hashed nor
        /// case-insensitive.
        /// </summary>
        public IReadOnlyCollection<string> SkippedFiles { get; set; } = Array.Empty<string>();
        public IReadOnlyCollection<string> IgnoredFiles { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public IReadOnlyCollection<string> TestCases { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public IReadOnlyCollection<string> FileTemplates { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public IReadOnlyCollection<string> CodeSourceFiles { get; set; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// These two sets compare items by the element types' own equality.
        /// </summary>
        public IReadOnlyCollection<TemplateModel> Templates { get; set; } = new HashSet<TemplateModel>();
        public IReadOnlyCollection<ProjectTag> Tags { get; set; } = new HashSet<ProjectTag>();
        public ObjectBrowserContext ObjectBrowserContext { get; set; }
        public System.Diagnostics.TraceLevel? RulesErrorType { get; set; }
        public AnalyzerRunTypes? RunType { get; set; }
        public TargetFramework TargetFramework { get; set; }
        public string AutomationHubIdeaUrl { get; set; }
    }
}
