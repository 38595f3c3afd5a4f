/*
 * Turns a workflow XAML file into the inspection model. Read loads the file, takes the real root
 * out of a DynamicActivity, and gathers the workflow's arguments. ToModel then recurses down the
 * tree, carrying the variables in scope and one shared seen set, so that each activity is modelled
 * at most once. After an activity's children are built, its control-flow parts (branches, catches,
 * cases, flow nodes, states) are linked by lookup to those same child models. Unresolved
 * activities from unloaded packages are read from their raw attributes and properties; other
 * activities are read by reflection over their public properties.
 */
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Activities.Statements;
using System.Activities.XamlIntegration;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.Analyzer.Inspection;

/// <summary>
/// Reads a workflow file into the inspection model the rules look at: the root activity and its
/// tree (with a flowchart's nodes, a state machine's states and a switch's cases), each activity's
/// variables, arguments and the members in its scope, and the workflow's arguments and imported namespaces.
/// </summary>
public static class WorkflowModelReader
{
    public static WorkflowModel Read(string filePath, IProjectSummary project)
    {
        // A file whose root declares a class loads as a DynamicActivity that wraps the real root;
        // other files load as the root activity itself.
        var loaded = ActivityXamlServices.Load(filePath);
        var dynamicActivity = loaded as DynamicActivity;
        // Takes the first activity the implementation reports; if there is none, Root stays null.
        var rootActivity = dynamicActivity == null ? loaded : WorkflowInspectionServices.GetActivities(dynamicActivity).FirstOrDefault();
        // Only properties typed as an Argument become workflow arguments; a file that is not a
        // DynamicActivity yields an empty list.
        var arguments = dynamicActivity?.Properties
            .Where(p => p.Type != null && typeof(Argument).IsAssignableFrom(p.Type))
            .Select(ToWorkflowArgument)
            .ToList() ?? [];

        var workflow = new WorkflowModel
        {
            DisplayName = Path.GetFileName(filePath),
            FilePath = filePath,
            RelativePath = project?.Directory == null ? Path.GetFileName(filePath) : Path.GetRelativePath(project.Directory, filePath),
            Arguments = arguments,
            ImportedNamespaces = TextExpression.GetNamespacesForImplementation(loaded)?.ToList() ?? [],
            Project = project,
        };
        if (rootActivity != null)
        {
            // Metadata is cached once from the root, before the recursion asks each activity for
            // its children.
            WorkflowInspectionServices.CacheMetadata(rootActivity);
            // The root starts with no inherited variables and a fresh seen set that the whole
            // recursion shares.
            var root = ToModel(rootActivity, null, [], arguments, project, new HashSet<Activity>());
            root.IsRootOrActivityContainer = true;
            workflow.Root = root;
        }

        return workflow;
    }

    private static ActivityModel ToModel(Activity activity, ActivityModel parent, IReadOnlyCollection<IVariableModel> scope,
        IReadOnlyCollection<IArgumentModel> workflowArguments, IProjectSummary project, HashSet<Activity> seen)
    {
        // An activity is marked before its children are visited. If it is reported again under
        // another parent, it is skipped and stays only under the first.
        seen.Add(activity);
        // A generic Switch<T> cannot be matched by a type pattern without knowing T, so its open
        // generic definition is compared instead.
        ActivityModel model = activity switch
        {
            If => new IfElseModel(),
            TryCatch => new TryCatchModel(),
            Flowchart => new FlowchartModel(),
            StateMachine => new StateMachineModel(),
            _ when activity.GetType().IsGenericType && activity.GetType().GetGenericTypeDefinition() == typeof(Switch<>) => new SwitchModel(),
            _ => new ActivityModel()
        };
        model.Id = activity.Id;
        model.DisplayName = activity.DisplayName;
        model.Type = GetTypeName(activity);
        model.Parent = parent;
        model.ImmediateParent = parent;
        // Variables and arguments are materialised at once, so each one's owner is this model.
        model.Variables = GetVariables(activity).Select(v => ToVariable(v, model)).ToList();
        model.Arguments = GetArguments(activity).Select(a => ToArgument(a.Name, a.Argument, model)).ToList();
        model.Properties = GetProperties(activity, model);
        model.InternalProperties = GetInternalProperties(activity, model);
        // Inherited variables come first, then the activity's own. For example, scope [a] plus own
        // [b] gives [a, b]. Equal names are both kept.
        var inScope = scope.Concat(model.Variables).ToList();
        model.Context = new ActivityContextModel { Variables = inScope, WorkflowArguments = workflowArguments, Project = project };

        // States are read before the children are visited, so the activities inside a state can
        // receive that state's scope.
        var states = activity is StateMachine stateMachine ? ReadStates(stateMachine, model, inScope, workflowArguments, project) : new Dictionary<State, StateModel>();
        // The activities of a state also see the state's variables.
        var stateScopes = new Dictionary<Activity, IReadOnlyCollection<IVariableModel>>();
        foreach (var (state, stateModel) in states)
        {
            foreach (var stateActivity in GetStateActivities(state))
            {
                // TryAdd keeps the first state that claims an activity, if two states list the
                // same one.
                stateScopes.TryAdd(stateActivity, stateModel.Context.Variables);
            }
        }

        // Expression activities behind arguments, and other expression activities, are left out of
        // the tree; they appear through the arguments instead.
        var expressions = GetArguments(activity).Select(a => a.Argument.Expression).Where(e => e != null).ToHashSet();
        var children = new Dictionary<Activity, ActivityModel>();
        foreach (var child in WorkflowInspectionServices.GetActivities(activity))
        {
            if (child == null || expressions.Contains(child) || IsExpression(child) || seen.Contains(child))
            {
                continue;
            }

            // An activity inside a state receives the state's scope, which already contains
            // inScope; every other child receives inScope.
            children[child] = ToModel(child, model, stateScopes.GetValueOrDefault(child, inScope), workflowArguments, project, seen);
        }
        model.Children = children.Values.ToList();
        // Gives null for a null activity, or for one not modelled under this parent, such as an
        // expression or one already seen.
        ActivityModel Child(Activity child) => child == null ? null : children.GetValueOrDefault(child);

        switch (model)
        {
            case IfElseModel ifElse when activity is If ifActivity:
                // The condition is found among the arguments by its property name.
                ifElse.Condition = model.Arguments.FirstOrDefault(a => a.DisplayName == nameof(If.Condition));
                ifElse.ThenBlock = Child(ifActivity.Then);
                ifElse.ElseBlock = Child(ifActivity.Else);
                break;
            case TryCatchModel tryCatch when activity is TryCatch tryCatchActivity:
                tryCatch.TryBlock = Child(tryCatchActivity.Try);
                tryCatch.FinallyBlock = Child(tryCatchActivity.Finally);
                // ExceptionType is null when a catch names no type. The handler is read by
                // reflection because the body sits on the generic catch's Action.
                tryCatch.Catches = tryCatchActivity.Catches.Select(c => new CatchBlockModel
                {
                    ExceptionType = c.ExceptionType?.AssemblyQualifiedName,
                    Activity = Child(GetHandler(c))
                }).ToList();
                break;
            case FlowchartModel flowchartModel when activity is Flowchart flowchart:
                var nodes = ReadFlowNodes(flowchart, flowchartModel, Child);
                // The start node is the first item Reachable yields, so it is always a key in
                // nodes.
                flowchartModel.StartNode = flowchart.StartNode == null ? null : nodes[flowchart.StartNode];
                flowchartModel.Nodes = nodes.Values.ToList();
                break;
            case StateMachineModel stateMachineModel when activity is StateMachine stateMachineActivity:
                // State links are set only now, because Entry, Exit, Trigger and Action must
                // already exist among the children.
                foreach (var (state, stateModel) in states)
                {
                    stateModel.Entry = Child(state.Entry);
                    stateModel.Exit = Child(state.Exit);
                    stateModel.Transitions = state.Transitions.Select(t => new TransitionModel
                    {
                        To = t.To == null ? null : states[t.To],
                        Condition = ToExpression(nameof(Transition.Condition), t.Condition, stateModel),
                        Trigger = Child(t.Trigger),
                        Action = Child(t.Action)
                    }).ToList();
                }
                // The initial state is the first start item of ReadStates, so it is always a key.
                stateMachineModel.InitialState = stateMachineActivity.InitialState == null ? null : states[stateMachineActivity.InitialState];
                stateMachineModel.States = states.Values.ToList();
                break;
            case SwitchModel switchModel:
                // Switch<T>.Cases is reached by reflection, because T is unknown here. Keys become
                // invariant-culture text, so 1.5 reads "1.5" in any locale.
                var cases = GetDictionary(activity, nameof(Switch<object>.Cases));
                switchModel.Cases = cases.Keys.Cast<object>().Select(key => new SwitchCaseModel
                {
                    CaseExpression = Convert.ToString(key, System.Globalization.CultureInfo.InvariantCulture),
                    Activity = Child(cases[key] as Activity)
                }).ToList();
                break;
        }

        return model;
    }

    /// <summary>
    /// The states of a state machine (its initial state, its States and those its transitions lead to),
    /// each with its variables and the members in its scope.
    /// </summary>
    private static Dictionary<State, StateModel> ReadStates(StateMachine stateMachine, ActivityModel owner, IReadOnlyCollection<IVariableModel> scope,
        IReadOnlyCollection<IArgumentModel> workflowArguments, IProjectSummary project)
    {
        var states = new Dictionary<State, StateModel>();
        // The search starts from InitialState and the States list, and follows transitions. A
        // state reached only through a transition is still included, and each state appears once.
        foreach (var state in Reachable(new[] { stateMachine.InitialState }.Concat(stateMachine.States), s => s.Transitions.Select(t => t.To)))
        {
            // States get a display name and type but no Id, because a state is not an activity.
            var stateModel = new StateModel { DisplayName = state.DisplayName, Type = typeof(State).AssemblyQualifiedName, ImmediateParent = owner };
            stateModel.Variables = state.Variables.Select(v => ToVariable(v, stateModel)).ToList();
            // A state's scope is the machine's scope followed by the state's own variables.
            stateModel.Context = new ActivityContextModel { Variables = scope.Concat(stateModel.Variables).ToList(), WorkflowArguments = workflowArguments, Project = project };
            states[state] = stateModel;
        }

        return states;
    }

    /// <summary>
    /// Uses the same order as StateModel.Activities: entry, exit, then each transition's trigger
    /// and action.
    /// </summary>
    private static IEnumerable<Activity> GetStateActivities(State state) =>
        new[] { state.Entry, state.Exit }.Concat(state.Transitions.SelectMany(t => new[] { t.Trigger, t.Action })).Where(a => a != null);

    /// <summary>
    /// The nodes of a flowchart (its start node, its Nodes and those they lead to); a step is named
    /// after its activity, a decision or a switch has a name and an expression of its own.
    /// </summary>
    private static Dictionary<FlowNode, FlowNodeModel> ReadFlowNodes(Flowchart flowchart, FlowchartModel owner, Func<Activity, ActivityModel> child)
    {
        var nodes = new Dictionary<FlowNode, FlowNodeModel>();
        // Nodes reached only through another node's links are included too, each once.
        foreach (var node in Reachable(new[] { flowchart.StartNode }.Concat(flowchart.Nodes), GetNextNodes))
        {
            // Only a FlowStep has an action; any other node passes null and so gets a null
            // ChildActivity.
            var action = child((node as FlowStep)?.Action);
            var nodeModel = new FlowNodeModel
            {
                Type = node.GetType().AssemblyQualifiedName,
                DisplayName = action?.DisplayName ?? node.GetType().GetProperty(nameof(FlowDecision.DisplayName))?.GetValue(node) as string,
                ImmediateParent = owner,
                ChildActivity = action
            };
            // A FlowStep also asks for "Expression", finds no such property, and gets a null
            // expression.
            var expressionName = node is FlowDecision ? nameof(FlowDecision.Condition) : nameof(FlowSwitch<object>.Expression);
            nodeModel.Expression = ToExpression(expressionName, node.GetType().GetProperty(expressionName)?.GetValue(node) as Activity, nodeModel);
            nodes[node] = nodeModel;
        }

        // Links are built in a second pass, once every target node has its model.
        foreach (var (node, nodeModel) in nodes)
        {
            // Reachable followed these same GetNextNodes links, so each target is a key in nodes.
            nodeModel.OutConnections = GetNextNodes(node).Select(n => new FlowConnectionModel { Node = nodes[n] }).ToList();
        }

        return nodes;
    }

    /// <summary>The items of a graph from its starting items on, each once, in the order they are reached.</summary>
    private static IEnumerable<T> Reachable<T>(IEnumerable<T> start, Func<T, IEnumerable<T>> next) where T : class
    {
        // Breadth-first and lazy. Nulls and repeats are dropped when dequeued. Starting from [A,
        // B] where A leads to B, it yields A and then B, once each.
        var seen = new HashSet<T>();
        var pending = new Queue<T>(start);
        while (pending.TryDequeue(out var item))
        {
            if (item == null || !seen.Add(item))
            {
                continue;
            }

            yield return item;
            foreach (var nextItem in next(item))
            {
                pending.Enqueue(nextItem);
            }
        }
    }

    /// <summary>The nodes a node leads to: a step's next, a decision's true and false, a switch's default and cases.</summary>
    private static IEnumerable<FlowNode> GetNextNodes(FlowNode node)
    {
        // FlowSwitch<T> is generic, so its Default and Cases are read by reflection in the
        // fallback arm.
        IEnumerable<FlowNode> next = node switch
        {
            FlowStep step => [step.Next],
            FlowDecision decision => [decision.True, decision.False],
            _ => new[] { node.GetType().GetProperty(nameof(FlowSwitch<object>.Default))?.GetValue(node) as FlowNode }
                .Concat(GetDictionary(node, nameof(FlowSwitch<object>.Cases)).Values.OfType<FlowNode>())
        };
        return next.Where(n => n != null);
    }

    /// <summary>
    /// A missing property or a non-dictionary value gives an empty Hashtable, so callers need no
    /// null check.
    /// </summary>
    private static IDictionary GetDictionary(object owner, string name) =>
        owner.GetType().GetProperty(name)?.GetValue(owner) as IDictionary ?? new Hashtable();

    /// <summary>An expression a flow node or transition holds (a decision's condition, a switch's expression).</summary>
    private static MemberModel ToExpression(string name, Activity expression, IWorkflowElement owner) => expression == null ? null : new MemberModel
    {
        DisplayName = name,
        Type = (expression as ActivityWithResult)?.ResultType?.AssemblyQualifiedName,
        DefinedExpression = Unbracket(expression.ToString()),
        ImmediateParent = owner
    };

    /// <summary>
    /// The handler is read from a property named "Action" by reflection; a catch without one gives
    /// null.
    /// </summary>
    private static Activity GetHandler(Catch catchBlock) =>
        (catchBlock.GetType().GetProperty("Action")?.GetValue(catchBlock) as ActivityDelegate)?.Handler;

    /// <summary>
    /// Unresolved activities have no real type, so a name is rebuilt from their XML element.
    /// </summary>
    private static string GetTypeName(Activity activity) => activity is UnresolvedActivity unresolved
        ? GetUnresolvedTypeName(unresolved)
        : activity.GetType().AssemblyQualifiedName;

    /// <summary>
    /// An activity of a package that is not loaded is known by its element: "clr-namespace:N;assembly=A"
    /// gives "N.Name, A"; any other XML namespace gives the element name alone.
    /// </summary>
    private static string GetUnresolvedTypeName(UnresolvedActivity activity)
    {
        // Example: Namespace "clr-namespace:Acts.Web;assembly=Acts" with TypeName "Get" gives
        // "Acts.Web.Get, Acts". Without an assembly= part, the result is "Acts.Web.Get".
        const string clrNamespace = "clr-namespace:";
        var xmlNamespace = activity.Namespace ?? string.Empty;
        if (!xmlNamespace.StartsWith(clrNamespace, StringComparison.Ordinal))
        {
            return activity.TypeName;
        }

        var parts = xmlNamespace.Substring(clrNamespace.Length).Split(';');
        var assembly = parts.Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("assembly=", StringComparison.Ordinal))?.Substring("assembly=".Length);
        // Only the assembly part is trimmed; the first part is used exactly as written.
        var name = parts[0] + "." + activity.TypeName;
        return assembly == null ? name : name + ", " + assembly;
    }

    /// <summary>
    /// Text expressions count as expressions, and so does any activity type in the same namespace
    /// as Literal&lt;T&gt;.
    /// </summary>
    private static bool IsExpression(Activity activity) =>
        activity is ITextExpression || activity.GetType().Namespace == typeof(Literal<>).Namespace;

    private static IEnumerable<Variable> GetVariables(Activity activity)
    {
        // For an unresolved activity, variables are searched for in every property value. For any
        // other activity, they are read from a public, non-indexed property named Variables.
        var values = activity is UnresolvedActivity unresolved
            ? unresolved.Properties.Values
            : activity.GetType().GetProperties().Where(p => p.Name == "Variables" && p.GetIndexParameters().Length == 0).Select(p => p.GetValue(activity));
        // Strings are excluded, because a string is also an IEnumerable (of its characters).
        return values.OfType<IEnumerable>().Where(v => v is not string).SelectMany(v => v.OfType<Variable>());
    }

    private static IEnumerable<(string Name, Argument Argument)> GetArguments(Activity activity)
    {
        if (activity is UnresolvedActivity unresolved)
        {
            // Keys such as "Owner.Member" are cut to "Member".
            return unresolved.Properties.Where(p => p.Value is Argument).Select(p => (MemberName(p.Key), (Argument)p.Value));
        }

        // Result is left out, because it is output plumbing rather than an input. Properties
        // holding null are dropped.
        return activity.GetType().GetProperties()
            .Where(p => typeof(Argument).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0 && p.Name != nameof(ActivityWithResult.Result))
            .Select(p => (p.Name, (Argument)p.GetValue(activity)))
            .Where(a => a.Item2 != null);
    }

    /// <summary>
    /// The attributes of an activity that is not loaded: each is a property set to the text the file has.
    /// </summary>
    private static IReadOnlyCollection<IPropertyModel> GetProperties(Activity activity, ActivityModel owner)
    {
        // A loaded activity's values are already covered by its arguments, so it gets no
        // properties here.
        if (activity is not UnresolvedActivity unresolved)
        {
            return [];
        }

        // Attributes come first, then string-valued properties. Every value is stored as text and
        // typed as string.
        return unresolved.Attributes
            .Select(a => (IPropertyModel)new PropertyModel
            {
                DisplayName = MemberName(a.Key),
                DefinedExpression = Unbracket(a.Value),
                Type = typeof(string).AssemblyQualifiedName,
                ImmediateParent = owner
            })
            .Concat(unresolved.Properties.Where(p => p.Value is string).Select(p => new PropertyModel
            {
                DisplayName = MemberName(p.Key),
                DefinedExpression = Unbracket((string)p.Value),
                Type = typeof(string).AssemblyQualifiedName,
                ImmediateParent = owner
            }))
            .ToList();
    }

    /// <summary>The designer's IdRef of the activity (sap2010:WorkflowViewState.IdRef), where the file gives one.</summary>
    private static IReadOnlyCollection<IPropertyModel> GetInternalProperties(Activity activity, ActivityModel owner) =>
        System.Activities.Presentation.ViewState.WorkflowViewState.GetIdRef(activity) is { } idRef
            ? [new PropertyModel { DisplayName = "IdRef", DefinedExpression = idRef, Type = typeof(string).AssemblyQualifiedName, ImmediateParent = owner }]
            : [];

    /// <summary>
    /// "If.Condition" gives "Condition". A key without a dot gives itself, because LastIndexOf
    /// returns -1.
    /// </summary>
    private static string MemberName(string key) => key.Substring(key.LastIndexOf('.') + 1);

    /// <summary>A Visual Basic expression is written in brackets: "[x + 1]" is the expression "x + 1".</summary>
    private static string Unbracket(string value) =>
        value != null && value.Length > 1 && value[0] == '[' && value[^1] == ']' ? value[1..^1] : value;

    /// <summary>
    /// Both DefaultValue and DefinedExpression hold the default's text, left unbracketed as
    /// written.
    /// </summary>
    private static VariableModel ToVariable(Variable variable, IWorkflowElement owner) => new()
    {
        DisplayName = variable.Name,
        Type = variable.Type?.AssemblyQualifiedName,
        DefaultValue = variable.Default?.ToString(),
        DefinedExpression = variable.Default?.ToString(),
        ImmediateParent = owner
    };

    /// <summary>
    /// The workflow direction is cast to the model's enum by its numeric value.
    /// </summary>
    private static ArgumentModel ToArgument(string name, Argument argument, IWorkflowElement owner) => new()
    {
        DisplayName = name,
        Type = argument.ArgumentType?.AssemblyQualifiedName,
        Direction = (Models.ArgumentDirection)argument.Direction,
        DefinedExpression = Unbracket(argument.Expression?.ToString()),
        ImmediateParent = owner
    };

    private static ArgumentModel ToWorkflowArgument(DynamicActivityProperty property)
    {
        var argument = property.Value as Argument;
        // InArgument types map to In, OutArgument types to Out, and any other argument type to
        // InOut.
        var direction = typeof(InArgument).IsAssignableFrom(property.Type) ? Models.ArgumentDirection.In
            : typeof(OutArgument).IsAssignableFrom(property.Type) ? Models.ArgumentDirection.Out
            : Models.ArgumentDirection.InOut;
        var defaultValue = Unbracket(argument?.Expression?.ToString());
        return new ArgumentModel
        {
            DisplayName = property.Name,
            Type = (property.Type.IsGenericType ? property.Type.GetGenericArguments()[0] : typeof(object)).AssemblyQualifiedName,
            Direction = direction,
            DefaultValue = defaultValue,
            DefinedExpression = defaultValue
        };
    }
}
