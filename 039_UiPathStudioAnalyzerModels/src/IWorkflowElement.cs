using System.Collections.Generic;
using UiPath.Api.Attributes;
using UiPath.Studio.Analyzer.Inspection;

namespace UiPath.Studio.Analyzer.Models;

[FeatureRequirement("WorkflowAnalyzerV7")]
public interface IWorkflowElement : IInspectionObject
{
    /// <summary>
    ///     Unique identifier for each model instance used to identify specific workflow elements
    /// </summary>
    [FeatureRequirement("WorkflowAnalyzerV7")]
    string Id { get; }

    /// <summary>
    ///     Unique type per individual model class used by a specific analyzer rule to identify document models of interest
    /// </summary>
    [FeatureRequirement("WorkflowAnalyzerV7")]
    string Type { get; }

    /// <summary>
    /// Gives upward navigation; GetChildren gives the downward direction.
    /// </summary>
    IWorkflowElement ImmediateParent { get; }
    IEnumerable<IWorkflowElement> GetChildren();
}
