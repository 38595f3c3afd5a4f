/*
 * Lists the direct child activities of a workflow activity for design-time tools. GetChildren
 * first tries dedicated handlers for Switch<T>, TryCatch, flowchart-like activities and
 * StateMachine. Each of these fills the shared list and ends the call. Otherwise it reflects over
 * the activity's properties, taking single activities, delegate handlers, collections of either,
 * and the activity properties of elements marked as custom containers. Flowchart and state machine
 * walks keep a visited set so cycles end, capped at a fixed node count, and NonActivityScope lets
 * state boundaries appear in the result as placeholder activities.
 */
using System.Activities;
using System.Activities.Presentation.Common.Wrappers;
using System.Activities.Statements;
using System.Activities.Validation;
using System.ComponentModel;
using System.Diagnostics;
using Activity = System.Activities.Activity;

using UiPath.Studio.Shared.Extensions;

namespace UiPath.Studio.Workflow.Shared.Extensions;

public static class ActivityReflectedInformation
{
    /// <summary>
    /// Cached types compared against property types. constraintType lets collection scans skip
    /// Constraint entries, and GenericSwitchType is the open Switch&lt;&gt; definition, so any
    /// Switch&lt;T&gt; matches.
    /// </summary>
    private static Type activityType = typeof(Activity);
    private static Type activityDelegateType = typeof(ActivityDelegate);
    private static Type constraintType = typeof(Constraint);
    private static Type GenericSwitchType = typeof(Switch<object>).GetGenericTypeDefinition();

    /// <summary>
    /// Generic interfaces whose single type argument is taken as a collection's element type; a
    /// property typed only as IEnumerable&lt;T&gt;, or as an array, does not match.
    /// </summary>
    private static Type[] CollectionInterfaces = new[]
    {
        typeof(IList<>),
        typeof(ICollection<>)
    };

    /// <summary>
    /// Upper bound on the nodes recorded in one flowchart or state machine walk; once the visited
    /// set reaches it, the remaining nodes are silently left out of the result.
    /// </summary>
    private const int MaximumNumberOfVisitedNodes = 5000;

    /// <summary>
    /// Returns one level only: nested activities are not descended into, except that flowchart and
    /// state machine graphs are walked to gather the activities of every node.
    /// includeNonActivityScopes matters only for state machines.
    /// </summary>
    public static IEnumerable<Activity> GetChildren(Activity activity, bool includeNonActivityScopes = false)
    {
        var children = new List<Activity>();
        // The special handlers run in this order, and the first that recognises the activity owns
        // the result; they return the list directly, so the null filter at the end does not apply
        // to them.
        if (HandleSwitchIfNeeded(activity, children))
        {
            return children;
        }
        if (HandleTryCatchIfNeeded(activity, children))
        {
            return children;
        }

        if (HandleFlowchartIfNeeded(activity, children))
        {
            return children;
        }
        if (HandleStateMachineIfNeeded(activity, children, includeNonActivityScopes))
        {
            return children;
        }

        // Generic path: each property is classified by its declared type, so a property declared
        // as object that holds an activity is not picked up.
        try
        {
            var properties = TypeDescriptor.GetProperties(activity);
            foreach (PropertyDescriptor descriptor in properties)
            {
                if (IsActivityType(descriptor.PropertyType))
                {
                    // A null property value is still added here and is removed by the final
                    // filter.
                    Activity child = descriptor.GetValue(activity) as Activity;
                    children.Add(child);
                }
                else if (IsActivityDelegateType(descriptor.PropertyType))
                {
                    ActivityDelegate child = descriptor.GetValue(activity) as ActivityDelegate;
                    if (child?.Handler != null)
                    {
                        children.Add(child.Handler);
                    }
                }
                else
                {
                    if (IsKnownCollectionType(descriptor.PropertyType, out var innerType))
                    {
                        // Passing false excludes Constraint collections, such as an activity's
                        // validation constraints, while a single property of a Constraint type is
                        // still taken by the check above.
                        if (IsActivityType(innerType, false))
                        {
                            var childCollection = descriptor.GetValue(activity) as IEnumerable<Activity>;
                            children.AddRange(childCollection ?? Enumerable.Empty<Activity>());
                        }
                        else if (IsActivityDelegateType(innerType))
                        {
                            var childCollection = descriptor.GetValue(activity) as IEnumerable<ActivityDelegate>;
                            // Delegates without a handler yield null here and are dropped by the
                            // final filter.
                            children.AddRange((childCollection ?? Enumerable.Empty<ActivityDelegate>()).Select(ad => ad?.Handler));
                        }
                        else
                        {
                            // Try to handle the children of types annotated with [CustomActivityContainer(...)]
                            HandleCustomActivityContainer(innerType, descriptor.GetValue(activity) as IEnumerable<object> ?? Enumerable.Empty<object>(), children);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure while reading properties is traced and swallowed; children collected
            // before the failure are still returned.
            Trace.TraceError(ex.ToString());
        }

        // Removes the nulls coming from unset activity properties and handler-less delegates.
        return children.Where(c => c != null);
    }

    /// <summary>
    /// Applies only when the element type carries the CustomActivityContainer metadata; each
    /// activity-typed property of that type is then read from every element. The property loop is
    /// outer, so with containers c1, c2 and properties A, B the order is c1.A, c2.A, c1.B, c2.B.
    /// </summary>
    private static void HandleCustomActivityContainer(Type innerType, IEnumerable<object> listOfCustomContainers, List<Activity> children)
    {
        if (TypeDescriptor.GetAttributes(innerType).GetActivityMetadataInfo("CustomActivityContainer").Any())
        {
            var properties = TypeDescriptor.GetProperties(innerType);
            foreach (PropertyDescriptor descriptor in properties)
            {
                if (IsActivityType(descriptor.PropertyType))
                {
                    foreach (var container in listOfCustomContainers)
                    {
                        Activity child = descriptor.GetValue(container) as Activity;

                        // ignore null children
                        if (child is not null)
                            children.Add(child);
                    }
                }
            }
        }
    }

    private static bool HandleStateMachineIfNeeded(Activity activity, List<Activity> children, bool includeNonActivityScopes)
    {
        if (activity is StateMachine stateMachine)
        {
            // One visited set serves the whole machine, so a state reached through several
            // transitions is listed once.
            HashSet<State> visitedNodes = new HashSet<State>();

            foreach (var state in stateMachine.States)
            {
                // Starts from every state in States, so states that no transition reaches are
                // still covered.
                GetStateChildren(state, children, visitedNodes, includeNonActivityScopes);
            }

            return true;
        }

        return false;
    }

    private static void GetStateChildren(State parentState, List<Activity> foundActivities, HashSet<State> visitedNodes,
        bool includeNonActivityScopes)
    {
        // A null target, an already seen state or the node cap ends the walk; the Contains check
        // is what stops cycles between states.
        if (parentState == null || visitedNodes.Count >= MaximumNumberOfVisitedNodes || visitedNodes.Contains(parentState))
        {
            return;
        }

        visitedNodes.Add(parentState);

        // The placeholder for the state is emitted before its entry, exit and transition
        // activities, marking where that state's activities begin in the flat list.
        if (includeNonActivityScopes)
            foundActivities.Add(new NonActivityScope(parentState));

        if (parentState.Entry != null)
        {
            foundActivities.Add(parentState.Entry);
        }

        if (parentState.Exit != null)
        {
            foundActivities.Add(parentState.Exit);
        }

        foreach (var transition in parentState.Transitions)
        {
            if (transition.Action != null)
            {
                foundActivities.Add(transition.Action);
            }

            if (transition.Trigger != null)
            {
                foundActivities.Add(transition.Trigger);
            }

            // Depth-first: the target state's activities come right after this transition's action
            // and trigger, before the current state's next transition.
            GetStateChildren(transition.To, foundActivities, visitedNodes, includeNonActivityScopes);
        }
    }

    private static bool HandleFlowchartIfNeeded(Activity activity, List<Activity> children)
    {
        // Works on the design wrapper rather than on the activity, so any activity whose wrapper
        // exposes IFlowchart is treated as a flowchart.
        if (activity.CreateDesignWrapper() is IFlowchart flowchart)
        {
            var visitedNodes = new HashSet<object>();

            // Every node in Nodes is visited here, so a node the recursion below does not follow
            // is still reached from this loop.
            foreach (var node in flowchart.Nodes)
            {
                GetFlowNodeChildren(node, children, visitedNodes);
            }

            return true;
        }

        return false;
    }

    private static void GetFlowNodeChildren(IFlowNode parentNode, List<Activity> foundActivities, HashSet<object> visitedNodes)
    {
        if (parentNode == null)
        {
            return;
        }

        if (visitedNodes.Count >= MaximumNumberOfVisitedNodes)
        {
            return;
        }

        if (visitedNodes.Contains(parentNode))
        {
            return;
        }

        // The shared set means each node contributes at most once, even when it is both listed in
        // Nodes and reached as a successor.
        visitedNodes.Add(parentNode);

        // Strictly get decorated actions only from Flowchart nodes wrappers, so not to catch other HasActions implementors in the graph
        if (parentNode is IFlowStep flowStep)
        {
            // A step yields its action and stops; its successor is not followed, because the outer
            // loop over Nodes reaches it anyway.
            if (flowStep.Action != null)
            {
                foundActivities.Add(flowStep.Action);
                return;
            }
        }
        else if (parentNode is IFlowDecision decision)
        {
            // A decision has no action of its own, so only its True and False branches are walked.
            GetFlowNodeChildren(decision.True, foundActivities, visitedNodes);
            GetFlowNodeChildren(decision.False, foundActivities, visitedNodes);
            return;
        }
        else if (parentNode.GetType() is var flowWrapperNodeType && flowWrapperNodeType != null && ActivityTypeExtensions.IsFlowSwitchWrapper(flowWrapperNodeType))
        {
            // Flow switch wrappers are recognised by type, and all their successors are walked.
            var nodes = parentNode.GetSuccesors();
            foreach (var node in nodes)
            {
                GetFlowNodeChildren(node, foundActivities, visitedNodes);
            }
        }
    }

    private static bool HandleSwitchIfNeeded(Activity activity, List<Activity> children)
    {
        var activityType = activity.GetType();
        // Matches any closed Switch<T>; the generic argument is unknown here, so Default and Cases
        // are read by name through TypeDescriptor instead of through a typed cast.
        if (activityType.IsGenericType && activityType.GetGenericTypeDefinition() == GenericSwitchType)
        {
            var properties = TypeDescriptor.GetProperties(activity);

            // default
            var pd = properties.Find("Default", false);
            if (pd != null)
            {
                var defAct = pd.GetValue(activity) as Activity;
                if (defAct != null)
                {
                    // Default comes first, followed by the case activities in the order the Cases
                    // Values collection enumerates them.
                    children.Add(defAct);
                }
            }

            // cases
            var casesPd = properties.Find("Cases", false);
            var casesValue = casesPd?.GetValue(activity);

            if (casesValue != null)
            {
                var casesProperties = TypeDescriptor.GetProperties(casesValue);
                // Cases is keyed by T, so its Values collection is read by name to get the case
                // activities without knowing T.
                var valuesPd = casesProperties.Find("Values", false);
                var values = valuesPd?.GetValue(casesValue) as IEnumerable<Activity>;
                if (values != null)
                {
                    children.AddRange(values);
                }
            }

            return true;
        }

        return false;
    }

    private static bool HandleTryCatchIfNeeded(Activity activity, List<Activity> children)
    {
        // Children are listed as Try, then each catch's handler, then Finally.
        if (activity is TryCatch)
        {
            var properties = TypeDescriptor.GetProperties(activity);

            // try
            var pd = properties.Find("Try", false);
            if (pd != null)
            {
                var tryAct = pd.GetValue(activity) as Activity;
                if (tryAct != null)
                {
                    children.Add(tryAct);
                }
            }

            // catches
            var catchesPd = properties.Find("Catches", false);
            // Catch elements are generic over their exception type, so each one's Action and that
            // Action's Handler are read by name; a catch without a handler activity adds nothing.
            var catches = catchesPd?.GetValue(activity) as IEnumerable<object>;
            if (catches != null)
            {
                foreach (object catchBlock in catches)
                {
                    var catchBlockProperties = TypeDescriptor.GetProperties(catchBlock);
                    var actionPd = catchBlockProperties.Find("Action", false);
                    var action = actionPd?.GetValue(catchBlock);

                    var actionProperties = TypeDescriptor.GetProperties(action);
                    var delegatePd = actionProperties.Find("Handler", false);
                    var actionDelegate = delegatePd?.GetValue(action) as Activity;

                    if (actionDelegate is not null)
                        children.Add(actionDelegate);
                }
            }

            // finally
            var finallyPd = properties.Find("Finally", false);
            if (finallyPd != null)
            {
                var finallyAct = finallyPd.GetValue(activity) as Activity;
                if (finallyAct != null)
                {
                    children.Add(finallyAct);
                }
            }

            return true;
        }

        return false;
    }

    private static bool IsActivityType(Type propertyType)
    {
        return IsActivityType(propertyType, true);
    }

    /// <summary>
    /// With includeConstraints false, types compatible with Constraint are rejected; the
    /// one-argument overload always includes them.
    /// </summary>
    private static bool IsActivityType(Type propertyType, bool includeConstraints)
    {
        return WFTypeHelper.AreTypesCompatible(propertyType, activityType) &&
               (includeConstraints || !WFTypeHelper.AreTypesCompatible(propertyType, constraintType));
    }

    private static bool IsActivityDelegateType(Type propertyType)
    {
        return WFTypeHelper.AreTypesCompatible(propertyType, activityDelegateType);
    }

    /// <summary>
    /// Returns the element type of a generic IList&lt;&gt; or ICollection&lt;&gt;. An interface
    /// type must itself be one of them, while a concrete type is scanned through its implemented
    /// interfaces and the first match wins. Example: Collection&lt;Activity&gt; implements
    /// IList&lt;Activity&gt;, giving innerType Activity. Non-generic types, arrays included, return
    /// false with innerType null.
    /// </summary>
    private static bool IsKnownCollectionType(Type type, out Type innerType)
    {
        if (type.IsGenericType)
        {
            if (type.IsInterface)
            {
                var typeDef = type.GetGenericTypeDefinition();

                foreach (var know in CollectionInterfaces)
                {
                    if (typeDef == know)
                    {
                        Type[] innerTypes = type.GetGenericArguments();

                        if (innerTypes.Length == 1)
                        {
                            innerType = innerTypes[0];
                            return true;
                        }
                    }
                }
            }
            else
            {
                var interfaces = type.GetInterfaces();

                foreach (var intf in interfaces)
                {
                    if (intf.IsGenericType)
                    {
                        var typeDef = intf.GetGenericTypeDefinition();

                        foreach (var know in CollectionInterfaces)
                        {
                            if (typeDef == know)
                            {
                                Type[] innerTypes = intf.GetGenericArguments();

                                if (innerTypes.Length == 1)
                                {
                                    innerType = innerTypes[0];
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        innerType = null;
        return false;
    }

}

/// <summary>
/// Placeholder activity holding a scope object that is not an activity (here a State), so it can
/// sit in a list of activities; it defines nothing but the Scope it was created with.
/// </summary>
public sealed class NonActivityScope : Activity
{
    public NonActivityScope(object scope)
    {
        Scope = scope;
    }

    public object Scope { get; }
}
