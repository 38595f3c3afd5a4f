/*
 * Represents one workflow file for analysis: its root activity, arguments, imported namespaces and
 * project summary, plus assemblies and trigger data that carry their own feature requirements.
 */
using System.Collections.Generic;
using UiPath.Api.Attributes;

namespace UiPath.Studio.Analyzer.Models;

public interface IWorkflowModel : IFileModel
    {
        IActivityModel Root { get; }
        IReadOnlyCollection<IArgumentModel> Arguments { get; }
        IReadOnlyCollection<string> ImportedNamespaces { get; }
        IProjectSummary Project { get; }
        [FeatureRequirement("WorkflowAnalyzerV9")]
        IReadOnlyCollection<string> Assemblies { get; }
        /// <summary>
        ///     Workflow triggers analyzer model
        /// </summary>
        [FeatureRequirement("LocalTriggersV1")]
        ITriggerModel TriggerModel { get; }
    }
