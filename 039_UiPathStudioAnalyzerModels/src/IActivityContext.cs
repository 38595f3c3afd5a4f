using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// What an activity can reach: the variables in scope, the workflow's arguments and the
/// delegate arguments of the activities around it.
/// </summary>
public interface IActivityContext
{
    IReadOnlyCollection<IVariableModel> Variables { get; }
    IReadOnlyCollection<IArgumentModel> WorkflowArguments { get; }
    IReadOnlyCollection<IMemberModel> DelegateArguments { get; }
    IProjectSummary Project { get; }
}
