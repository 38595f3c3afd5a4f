/*
 * Maps Flowchart, FlowStep, FlowDecision and FlowSwitch<T> objects to their design wrappers and
 * answers type and selection questions about them.
 * ActivityTypeExtensions.RegisterDesignWrapperFactory attaches one instance to these types through
 * DesignWrapperFactoryAttribute, and the extension methods find it there. The wrappers call the
 * static Create methods back to wrap the nodes they link to.
 */
using System.Activities.Presentation.Common.Wrappers.Base;
using System.Activities.Presentation.Model;
using System.Activities.Statements;

namespace System.Activities.Presentation.Common.Wrappers;

public class StandardActivitiesDesignWrapperFactory : IActivityDesignWrapperFactory,
    IFlowchartBehaviorCheck,
    IFlowStepFactory,
    IQueryModelItemSelection
{
    /// <summary>
    /// Any other kind of object gives null, so CreateDesignWrapper yields no wrapper for it.
    /// </summary>
    public object? CreateDesignWrapper(object instance) =>
        instance switch
        {
            Flowchart flowChart => Create(flowChart),
            FlowNode node => Create(node),
            _ => null
        };

    internal static IFlowNode? Create(FlowNode? maybeNode) => maybeNode is { } node ? CreateUnchecked(node) : null;

    internal static IFlowchart Create(Flowchart flowchart) => new FlowchartDesignWrapper(flowchart);

    /// <summary>
    /// Only FlowStep, FlowDecision and FlowSwitch&lt;T&gt; nodes are handled. Any other FlowNode
    /// subclass throws NotImplementedException, and that exception also surfaces from Nodes,
    /// GetSuccesors and the link getters of the wrappers.
    /// </summary>
    internal static IFlowNode CreateUnchecked(FlowNode node) =>
        node switch
        {
            FlowStep flowStep => new FlowStepDesignWrapper(flowStep),
            FlowDecision flowDecision => new FlowDecisionDesignWrapper(flowDecision),
            { } when TryCreateFlowSwitch(node, out var wrapper) => wrapper!,
            _ => throw new NotImplementedException()
        };

    private static bool TryCreateFlowSwitch(FlowNode node, out IFlowSwitch? wrapper)
    {
        wrapper = null;
        var type = node.GetType();
        // The node's generic arguments close FlowSwitchDesignWrapper<>, so its T matches the
        // switch. For example, FlowSwitch<string> gives FlowSwitchDesignWrapper<string>, built by
        // reflection with the node as its constructor argument.
        if (type?.IsGenericType == true && type.GetGenericTypeDefinition() == typeof(FlowSwitch<>))
        {
            var flowSwitchTypes = type.GetGenericArguments();
            var flowSwitchOf = typeof(FlowSwitchDesignWrapper<>).MakeGenericType(flowSwitchTypes);
            wrapper = (IFlowSwitch)Activator.CreateInstance(flowSwitchOf, node)!;
            return true;
        }

        return false;
    }

    public bool IsFlowchart(Type type) => typeof(Flowchart).IsAssignableFrom(type);

    public bool IsFlowNode(Type type) => typeof(FlowNode).IsAssignableFrom(type);

    /// <summary>
    /// Compares the open generic definition, so every FlowSwitch&lt;T&gt; qualifies whatever T is,
    /// and a non-generic type never does.
    /// </summary>
    public bool IsFlowSwitch(Type type) => type.IsGenericType && typeof(FlowSwitch<>).IsAssignableFrom(type.GetGenericTypeDefinition());

    public bool IsFlowDecision(Type type) => typeof(FlowDecision).IsAssignableFrom(type);

    public bool IsFlowStep(Type type) => typeof(FlowStep).IsAssignableFrom(type);

    /// <summary>
    /// This factory recognizes no split or merge types, so both checks return false for every type.
    /// </summary>
    public bool IsFlowSplit(Type type) => false;

    public bool IsFlowMerge(Type type) => false;


    /// <summary>
    /// Builds and wraps a new, empty FlowStep. ActivityTypeExtensions.CreateFlowStep then assigns
    /// the action.
    /// </summary>
    public IFlowStep? CreateFlowStep() => (IFlowStep?)CreateUnchecked(new FlowStep());

    /// <summary>
    /// When the item's parent is a flow node other than a FlowStep, selection moves to that parent.
    /// Otherwise, or when the item or its parent is null, the item itself comes back. The
    /// IsFlowNode and IsFlowStep checks find their answers through the registered attribute, so
    /// without registration both are false.
    /// </summary>
    public ModelItem? GetSelectableModelItem(ModelItem? modelItem)
    {
        var itemType = modelItem?.Parent?.ItemType;
        if (itemType.IsFlowNode() && !itemType.IsFlowStep())
        {
            return modelItem?.Parent;
        }

        return modelItem;
    }

    /// <summary>
    /// Every item gets focus on insertion, the same answer
    /// ActivityTypeExtensions.ShouldFocusOnInsertion gives when no factory is found.
    /// </summary>
    public bool ShouldFocusOnInsertion(ModelItem modelItem) => true;
}
