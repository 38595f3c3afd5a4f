using System.Activities.Presentation.Model;
using System.Activities.Statements;
using System.ComponentModel;

namespace System.Activities.Presentation.Common.Wrappers;

/// <summary>
/// Provides extension methods for working with activity and flowchart types, including design wrappers and selection
/// logic.
/// </summary>
/// <remarks>ActivityTypeExtensions contains methods that enable type introspection, wrapper creation, and
/// selection customization for activities and flowcharts, primarily for use in designer scenarios. These methods are
/// intended to facilitate dynamic inspection of flowchart structures, creation of design-time wrappers, and
/// fine-grained control over selection and focus behaviors in UI workflows that host activity diagrams. Typical use
/// cases include extending designer experiences, building custom tooling atop activity diagrams, and supporting advanced
/// interactive selection or focus management in activity editors.</remarks>
public static class ActivityTypeExtensions
{
    public static bool IsCompatibleFlowNode(this Type flowchartType, Type flowNodeType)
    {
        if (flowchartType == null || flowNodeType == null) return false;
        var behaviors = flowchartType.GetFlowchartBehaviorCheck();
        return behaviors?.IsFlowchart(flowchartType) is true && behaviors.IsFlowNode(flowNodeType);
    }

    /// <summary>
    /// Determines whether the specified type represents a recognized flowchart type according to the current
    /// behavior rules.
    /// </summary>
    /// <param name="type">The type to evaluate as a flowchart type.</param>
    /// <returns>true if the specified type is recognized as a flowchart type; otherwise, false.</returns>
    public static bool IsFlowchart(this Type type)
        => type is not null && type.GetFlowchartBehaviorCheck()?.IsFlowchart(type) is true;

    /// <summary>
    /// Determines whether the specified type is considered a flow node according to flowchart behavior rules.
    /// </summary>
    /// <param name="type">The type to evaluate for flow node compatibility. Can be any valid Type reference.</param>
    /// <returns>true if the specified type is a flow node; otherwise, false.</returns>
    public static bool IsFlowNode(this Type type)
        => type is not null && type.GetFlowchartBehaviorCheck()?.IsFlowNode(type) is true;

    /// <summary>
    /// Determines whether the specified type represents a flow step according to the current flowchart behavior rules.
    /// </summary>
    /// <param name="type">The type to evaluate for flow step compatibility.</param>
    /// <returns>true if the specified type is considered a flow step; otherwise, false.</returns>
    public static bool IsFlowStep(this Type type)
        => type is not null && type.GetFlowchartBehaviorCheck()?.IsFlowStep(type) is true;

    /// <summary>
    /// Determines whether the specified type represents a flow decision according to the current flowchart behavior
    /// rules.
    /// </summary>
    /// <param name="type">The type to evaluate as a flow decision.</param>
    /// <returns>true if the specified type is a flow decision; otherwise, false.</returns>
    public static bool IsFlowDecision(this Type type)
        => type is not null && type.GetFlowchartBehaviorCheck()?.IsFlowDecision(type) is true;

    /// <summary>
    /// Determines whether the specified type represents a flow switch according to the current flowchart behavior
    /// rules.
    /// </summary>
    /// <param name="type">The type to evaluate as a flow switch.</param>
    /// <returns>true if the specified type is considered a flow switch; otherwise, false.</returns>
    public static bool IsFlowSwitch(this Type type)
        => type is not null && type.GetFlowchartBehaviorCheck()?.IsFlowSwitch(type) is true;

    /// <summary>
    /// Determines whether the specified type is a flow switch wrapper.
    /// </summary>
    /// <param name="type">The <see cref="Type"/> to evaluate.</param>
    /// <returns><see langword="true"/> if the specified type is assignable to <see cref="IFlowSwitch"/>; otherwise, <see
    /// langword="false"/>.</returns>
    public static bool IsFlowSwitchWrapper(this Type type)
        => type is not null && type.IsAssignableTo(typeof(IFlowSwitch));

    /// <summary>
    /// Determines whether the specified type represents a flow split according to the current flowchart behavior rules.
    /// </summary>
    /// <param name="type">The type to evaluate as a flow split.</param>
    /// <returns>true if the specified type is considered a flow split; otherwise, false.</returns>
    public static bool IsFlowSplit(this Type type)
        => type is not null && type.GetFlowchartBehaviorCheck()?.IsFlowSplit(type) is true;

    /// <summary>
    /// Determines whether the specified type represents a flow merge operation according to the current flowchart
    /// behavior rules.
    /// </summary>
    /// <param name="type">The type to evaluate as a flow merge.</param>
    /// <returns>true if the specified type is considered a flow merge; otherwise, false.</returns>
    public static bool IsFlowMerge(this Type type)
        => type is not null && type.GetFlowchartBehaviorCheck()?.IsFlowMerge(type) is true;

    public static IFlowStep? CreateFlowStep(this Type flowChartType, Activity? action)
    {
        var flowStep = flowChartType.GetDesignWrapperFactory() is IFlowStepFactory factory
            ? factory.CreateFlowStep()
            : null;

        if (flowStep is not null)
        {
            flowStep.Action = action;
        }

        return flowStep;
    }

    public static object? CreateDesignWrapper(this object? instance)
    {
        var type = instance?.GetType();
        return type is not null
            ? type.GetDesignWrapperFactory()?.CreateDesignWrapper(instance)
            : instance;
    }

    private static IActivityDesignWrapperFactory? GetDesignWrapperFactory(this Type type)
        => TypeDescriptor.GetAttributes(type)[typeof(DesignWrapperFactoryAttribute)] is DesignWrapperFactoryAttribute
            attribute
            ? attribute.Factory
            : null;

    private static IQueryModelItemSelection? GetQueryModelItemSelection(this ModelItem modelItem)
        => modelItem.ItemType.GetDesignWrapperFactory() as IQueryModelItemSelection;

    private static IFlowchartBehaviorCheck? GetFlowchartBehaviorCheck(this Type type)
        => type.GetDesignWrapperFactory() as IFlowchartBehaviorCheck;

    /// <summary>
    /// Registers a default design wrapper factory for standard activity types with the TypeDescriptor system.
    /// </summary>
    /// <remarks>This method associates a standard design wrapper factory with core activity types to enable
    /// enhanced design-time behaviors in development tools. It is safe to call multiple times; repeated calls will not
    /// add duplicate attributes.</remarks>
    public static void RegisterDesignWrapperFactory()
    {
        if (typeof(Flowchart).GetDesignWrapperFactory() is not null)
        {
            return;
        }

        var attribute = new DesignWrapperFactoryAttribute(new StandardActivitiesDesignWrapperFactory());
        TypeDescriptor.AddAttributes(typeof(Flowchart), attribute);
        TypeDescriptor.AddAttributes(typeof(FlowDecision), attribute);
        TypeDescriptor.AddAttributes(typeof(FlowNode), attribute);
        TypeDescriptor.AddAttributes(typeof(FlowStep), attribute);
        TypeDescriptor.AddAttributes(typeof(FlowSwitch<>), attribute);
    }

    /// <summary>
    /// Returns the next selectable model item based on the structure of the diagram.
    /// </summary>
    /// <param name="modelItem">The <see cref="ModelItem" /> being evaluated</param>
    /// <returns>The <see cref="ModelItem" /> to be selected.</returns>
    public static ModelItem? GetSelectableModelItem(this ModelItem? modelItem)
    {
        if (modelItem is null)
        {
            return null;
        }

        var nextItem = modelItem.GetQueryModelItemSelection()
            ?.GetSelectableModelItem(modelItem);

        if (nextItem != null)
        {
            return nextItem;
        }

        // There is no other replacement provided
        // Run the parent's decision (via query interface)
        if (modelItem.Parent != null)
        {
            var itemFromParent = modelItem.Parent.GetQueryModelItemSelection()
                ?.GetSelectableModelItem(modelItem);

            if (itemFromParent != null)
            {
                return itemFromParent;
            }
        }

        return modelItem;
    }

    /// <summary>
    /// Determines whether the specified <see cref="ModelItem"/> should receive focus
    /// immediately after it's inserted onto the designer surface.
    /// </summary>
    /// <param name="modelItem">The <see cref="ModelItem"/> being evaluated.</param>
    /// <returns>true if the modelItem should receive focus upon insertion; otherwise, false.</returns>
    public static bool ShouldFocusOnInsertion(this ModelItem modelItem)
        => modelItem.GetQueryModelItemSelection()?.ShouldFocusOnInsertion(modelItem)
            ?? true;
}
