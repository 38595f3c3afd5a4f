using System.Collections.Generic;
using UiPath.Api.Attributes;

namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// Exposes the variables declared at this element and lets a rule reach nested containers without
/// walking the tree itself.
/// </summary>
[FeatureRequirement("WorkflowAnalyzerV7")]
public interface IVariableContainer : IWorkflowElement
{
    IReadOnlyCollection<IVariableModel> Variables { get; }

    /// <summary>
    /// Recursively collect all children that are also variable containers
    /// </summary>
    /// <returns>All child variable containers</returns>
    IEnumerable<IVariableContainer> GetChildVariableContainers();
}
