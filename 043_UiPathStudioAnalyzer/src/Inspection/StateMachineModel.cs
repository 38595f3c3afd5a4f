/*
 * Models a state machine whose children are its states rather than direct activities. Each state
 * exposes its entry, exit, trigger and action activities as its own children and variable
 * containers. Each state therefore sits between the machine and those activities in every walk.
 * The machine's expressions also cover every transition condition, because conditions belong to no
 * activity.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Analyzer.Inspection;

public sealed class StateMachineModel : ActivityModel, IStateMachineModel
{
    public IStateModel InitialState { get; set; }
    public IReadOnlyCollection<IStateModel> States { get; set; } = [];

    /// <summary>The machine's activities are those of its states.</summary>
    public override IEnumerable<IWorkflowElement> GetChildren() => States;

    /// <summary>
    /// For states S1 and S2, it yields S1, then S1's activities and their descendants, then S2 and
    /// the rest of its subtree.
    /// </summary>
    public override IEnumerable<IVariableContainer> GetChildVariableContainers() =>
        States.SelectMany(s => new IVariableContainer[] { s }.Concat(s.GetChildVariableContainers()));

    /// <summary>Its arguments and the conditions of its transitions.</summary>
    public override IEnumerable<IWorkflowElement> GetExpressions() =>
        base.GetExpressions().Concat(States.SelectMany(s => s.Transitions).Select(t => t.Condition).Where(c => c != null));
}

/// <summary>A state: its variables, the entry and exit activities and the transitions out of it.</summary>
public sealed class StateModel : WorkflowElementModel, IStateModel
{
    /// <summary>
    /// These are only the state's own variables. Context.Variables adds the variables visible from
    /// the machine and its ancestors.
    /// </summary>
    public IReadOnlyCollection<IVariableModel> Variables { get; set; } = [];
    public IActivityContext Context { get; set; } = new ActivityContextModel();
    public IActivityModel Entry { get; set; }
    public IActivityModel Exit { get; set; }
    public IReadOnlyCollection<ITransition> Transitions { get; set; } = [];

    /// <summary>
    /// The order is Entry, then Exit, then each transition's trigger and action, with nulls
    /// dropped. Only TransitionModel transitions are read; other ITransition implementations
    /// contribute no activities.
    /// </summary>
    private IEnumerable<IActivityModel> Activities =>
        new[] { Entry, Exit }.Concat(Transitions.OfType<TransitionModel>().SelectMany(t => new[] { t.Trigger, t.Action })).Where(a => a != null);

    public override IEnumerable<IWorkflowElement> GetChildren() => Activities;

    public IEnumerable<IVariableContainer> GetChildVariableContainers() =>
        Activities.SelectMany(a => new IVariableContainer[] { a }.Concat(a.GetChildVariableContainers()));
}

/// <summary>
/// To, Trigger and Action refer to models built by the reader for the same machine; Condition is
/// null when the transition has none.
/// </summary>
public sealed class TransitionModel : ITransition
{
    public IStateModel To { get; set; }
    public IExpressionModel Condition { get; set; }
    public IActivityModel Trigger { get; set; }
    public IActivityModel Action { get; set; }
}
