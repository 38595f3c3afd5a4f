/*
 * Walks a workflow's activity tree depth-first from its root and records, for each variable that
 * an expression reads or writes, which activities consume it and which create it. Each record
 * holds the activity's display name and the order in which that activity was reached.
 * VisitActivity marks a node and numbers it, then handles expressions specific to its kind (switch
 * cases, flowchart node expressions, state machine transition conditions), then its arguments by
 * direction, then recurses into its children. Results build up in instance fields keyed by the
 * variable's display name, so a second call on the same instance adds to the same entries and
 * skips nodes already seen.
 */
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Utils;

internal sealed class SavedForLaterTreeParser
{
    /// <summary>
    /// Keyed by variable display name, so two variables with the same display name share one entry;
    /// the variable and activity stored are those of the first occurrence.
    /// </summary>
    private readonly IDictionary<string, SavedForLaterInfo> _savedForLaterValues = new Dictionary<string, SavedForLaterInfo>();
    /// <summary>
    /// A node reached a second time, through any parent, is skipped, so its occurrences are
    /// recorded once and the recursion cannot loop back into it.
    /// </summary>
    private readonly HashSet<IActivityModel> _visitedNodes = new();

    /// <summary>
    /// Preorder index of the node being handled, starting at 1 for the root and never reset between
    /// calls.
    /// </summary>
    private int _currentVisitedNode;

    public IEnumerable<SavedForLaterInfo> GetSavedForLaterInfo(IWorkflowModel workflowModel)
    {
        // A null root is accepted; VisitActivity returns at once and the result is empty.
        VisitActivity(workflowModel.Root, workflowModel.Project.ExpressionLanguage);

        // This is the dictionary's live value collection, so it changes if the same instance
        // parses again.
        return _savedForLaterValues.Values;
    }

    private void VisitActivity(IActivityModel? currentNode, string expressionLanguage)
    {
        if (currentNode is null || _visitedNodes.Contains(currentNode))
        {
            return;
        }

        _visitedNodes.Add(currentNode);

        // Incremented before any handler runs, so every occurrence found on this node shares one
        // index and its children get larger ones: root 1, first child 2, that child's child 3,
        // root's second child 4.
        _currentVisitedNode++;

        HandleCurrentNode(currentNode, expressionLanguage);

        HandleArguments(currentNode, expressionLanguage);

        HandleChildren(currentNode, expressionLanguage);
    }

    private void HandleCurrentNode(IActivityModel currentNode, string expressionLanguage)
    {
        // Case expressions are only read, so each is recorded as In; null expressions are dropped
        // before the cast.
        if (currentNode is ISwitchModel switchModel && switchModel.Cases != null)
        {
            foreach (var switchModelCaseExpression in switchModel.Cases.Select(x => x.CaseExpression)
                                                                 .Where(y => y != null)
                                                                 .Cast<string>())
            {
                HandleExpression(currentNode, switchModelCaseExpression, ArgumentDirection.In, expressionLanguage);
            }
        }

        // Each non-null node expression is cast to IMemberModel, and its defined expression is
        // treated as a read.
        if (currentNode is IFlowchartModel flowchartModel && flowchartModel.Nodes != null)
        {
            foreach (var declareAndInitializeActivity in flowchartModel.Nodes
                                                                       .Select(x => x.Expression)
                                                                       .Where(y => y != null)
                                                                       .Cast<IMemberModel>())
            {
                HandleExpression(currentNode, declareAndInitializeActivity.DefinedExpression, ArgumentDirection.In, expressionLanguage);
            }
        }

        if (currentNode is IStateMachineModel stateMachineModel && stateMachineModel.States != null)
        {
            // Nulls are skipped at the state, transition list, transition and condition levels,
            // which is why the null-forgiving operator below holds.
            foreach (var transition in stateMachineModel.States
                                                        .Where(x => x != null)
                                                        .Select(y => y.Transitions)
                                                        .Where(z => z != null)
                                                        .Cast<IReadOnlyCollection<ITransition>>()
                                                        .SelectMany(t => t)
                                                        .Where(x => x != null && x.Condition != null))
            {
                HandleExpression(currentNode, transition.Condition!.DefinedExpression, ArgumentDirection.In, expressionLanguage);
            }
        }
    }

    private void HandleChildren(IActivityModel? currentNode, string expressionLanguage)
    {
        if (currentNode?.Children == null)
        {
            return;
        }
        foreach (var child in currentNode.Children)
        {
            VisitActivity(child, expressionLanguage);
        }
    }

    private void HandleArguments(IActivityModel? currentActivity, string expressionLanguage)
    {
        if (currentActivity?.Arguments == null)
        {
            return;
        }

        foreach (var argument in currentActivity.Arguments)
        {
            // The argument's own direction decides whether its variables count as consumed,
            // created or both.
            HandleExpression(currentActivity, argument.DefinedExpression, argument.Direction, expressionLanguage);
        }
    }

    private void HandleExpression(IActivityModel? activity, string? expression, ArgumentDirection direction, string expressionLanguage)
    {
        // Variables are resolved only against the activity's own context; if that context has no
        // variable list, nothing is recorded for the expression.
        if (activity != null && activity.Context.Variables != null)
        {
            foreach (var savedValue in ExpressionsUtils.VariablesUsedByExpression(expression, expressionLanguage, activity.Context.Variables))
            {
                HandleSavedValue(activity, direction, savedValue);
            }
        }
    }

    /// <summary>
    /// InOut is recorded as both a consumer and a creator; any other direction value is ignored.
    /// </summary>
    private void HandleSavedValue(IActivityModel? activity, ArgumentDirection argumentDirection, IVariableModel savedValue)
    {
        switch (argumentDirection)
        {
            case ArgumentDirection.In:
                HandleInArgument(activity, savedValue);
                break;
            case ArgumentDirection.Out:
                HandleOutArgument(activity, savedValue);
                break;
            case ArgumentDirection.InOut:
                HandleInArgument(activity, savedValue);
                HandleOutArgument(activity, savedValue);
                break;
        }
    }

    /// <summary>
    /// Appends a creator occurrence, or starts a new entry whose creator list holds just this one.
    /// </summary>
    private void HandleOutArgument(IActivityModel activity, IVariableModel savedValue)
    {
        var creationInfo = new SavedForLaterOccurrence
        {
            ActivityName = activity.DisplayName,
            TraversalIndex = _currentVisitedNode
        };

        if (_savedForLaterValues.ContainsKey(savedValue.DisplayName))
        {
            _savedForLaterValues[savedValue.DisplayName].CreatorsInfo
                .Add(creationInfo);
        }
        else
        {
            _savedForLaterValues[savedValue.DisplayName] = new SavedForLaterInfo(savedValue, activity)
            {
                CreatorsInfo = new List<SavedForLaterOccurrence>
                {
                    creationInfo
                }
            };
        }
    }

    /// <summary>
    /// Mirrors HandleOutArgument but fills the consumer list instead of the creator list.
    /// </summary>
    private void HandleInArgument(IActivityModel activity, IVariableModel savedValue)
    {
        var creationInfo = new SavedForLaterOccurrence
        {
            ActivityName = activity.DisplayName,
            TraversalIndex = _currentVisitedNode
        };

        if (_savedForLaterValues.ContainsKey(savedValue.DisplayName))
        {
            _savedForLaterValues[savedValue.DisplayName].ConsumersInfo
                .Add(creationInfo);
        }
        else
        {
            _savedForLaterValues[savedValue.DisplayName] = new SavedForLaterInfo(savedValue, activity)
            {
                ConsumersInfo = new List<SavedForLaterOccurrence>
                {
                    creationInfo
                }
            };
        }
    }
}
