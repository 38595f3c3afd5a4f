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
/// tree, each activity's variables, arguments and the members in its scope, and the workflow's
/// arguments and imported namespaces.
/// </summary>
public static class WorkflowModelReader
{
    public static WorkflowModel Read(string filePath, IProjectSummary project)
    {
        var loaded = ActivityXamlServices.Load(filePath);
        var dynamicActivity = loaded as DynamicActivity;
        var rootActivity = dynamicActivity == null ? loaded : WorkflowInspectionServices.GetActivities(dynamicActivity).FirstOrDefault();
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
            WorkflowInspectionServices.CacheMetadata(rootActivity);
            var root = ToModel(rootActivity, null, [], arguments, project, new HashSet<Activity>());
            root.IsRootOrActivityContainer = true;
            workflow.Root = root;
        }

        return workflow;
    }

    private static ActivityModel ToModel(Activity activity, ActivityModel parent, IReadOnlyCollection<IVariableModel> scope,
        IReadOnlyCollection<IArgumentModel> workflowArguments, IProjectSummary project, HashSet<Activity> seen)
    {
        seen.Add(activity);
        ActivityModel model = activity switch
        {
            If => new IfElseModel(),
            TryCatch => new TryCatchModel(),
            _ => new ActivityModel()
        };
        model.Id = activity.Id;
        model.DisplayName = activity.DisplayName;
        model.Type = GetTypeName(activity);
        model.Parent = parent;
        model.ImmediateParent = parent;
        model.Variables = GetVariables(activity).Select(v => ToVariable(v, model)).ToList();
        model.Arguments = GetArguments(activity).Select(a => ToArgument(a.Name, a.Argument, model)).ToList();
        model.Properties = GetProperties(activity, model);
        model.InternalProperties = GetInternalProperties(activity, model);
        var inScope = scope.Concat(model.Variables).ToList();
        model.Context = new ActivityContextModel { Variables = inScope, WorkflowArguments = workflowArguments, Project = project };

        var expressions = GetArguments(activity).Select(a => a.Argument.Expression).Where(e => e != null).ToHashSet();
        var children = new Dictionary<Activity, ActivityModel>();
        foreach (var child in WorkflowInspectionServices.GetActivities(activity))
        {
            if (child == null || expressions.Contains(child) || IsExpression(child) || seen.Contains(child))
            {
                continue;
            }

            children[child] = ToModel(child, model, inScope, workflowArguments, project, seen);
        }
        model.Children = children.Values.ToList();

        switch (model)
        {
            case IfElseModel ifElse when activity is If ifActivity:
                ifElse.Condition = model.Arguments.FirstOrDefault(a => a.DisplayName == nameof(If.Condition));
                ifElse.ThenBlock = ifActivity.Then == null ? null : children.GetValueOrDefault(ifActivity.Then);
                ifElse.ElseBlock = ifActivity.Else == null ? null : children.GetValueOrDefault(ifActivity.Else);
                break;
            case TryCatchModel tryCatch when activity is TryCatch tryCatchActivity:
                tryCatch.TryBlock = tryCatchActivity.Try == null ? null : children.GetValueOrDefault(tryCatchActivity.Try);
                tryCatch.FinallyBlock = tryCatchActivity.Finally == null ? null : children.GetValueOrDefault(tryCatchActivity.Finally);
                tryCatch.Catches = tryCatchActivity.Catches.Select(c => new CatchBlockModel
                {
                    ExceptionType = c.ExceptionType?.AssemblyQualifiedName,
                    Activity = GetHandler(c) is { } handler ? children.GetValueOrDefault(handler) : null
                }).ToList();
                break;
        }

        return model;
    }

    private static Activity GetHandler(Catch catchBlock) =>
        (catchBlock.GetType().GetProperty("Action")?.GetValue(catchBlock) as ActivityDelegate)?.Handler;

    private static string GetTypeName(Activity activity) => activity is UnresolvedActivity unresolved
        ? GetUnresolvedTypeName(unresolved)
        : activity.GetType().AssemblyQualifiedName;

    /// <summary>
    /// An activity of a package that is not loaded is known by its element: "clr-namespace:N;assembly=A"
    /// gives "N.Name, A"; any other XML namespace gives the element name alone.
    /// </summary>
    private static string GetUnresolvedTypeName(UnresolvedActivity activity)
    {
        const string clrNamespace = "clr-namespace:";
        var xmlNamespace = activity.Namespace ?? string.Empty;
        if (!xmlNamespace.StartsWith(clrNamespace, StringComparison.Ordinal))
        {
            return activity.TypeName;
        }

        var parts = xmlNamespace.Substring(clrNamespace.Length).Split(';');
        var assembly = parts.Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("assembly=", StringComparison.Ordinal))?.Substring("assembly=".Length);
        var name = parts[0] + "." + activity.TypeName;
        return assembly == null ? name : name + ", " + assembly;
    }

    private static bool IsExpression(Activity activity) =>
        activity is ITextExpression || activity.GetType().Namespace == typeof(Literal<>).Namespace;

    private static IEnumerable<Variable> GetVariables(Activity activity)
    {
        var values = activity is UnresolvedActivity unresolved
            ? unresolved.Properties.Values
            : activity.GetType().GetProperties().Where(p => p.Name == "Variables" && p.GetIndexParameters().Length == 0).Select(p => p.GetValue(activity));
        return values.OfType<IEnumerable>().Where(v => v is not string).SelectMany(v => v.OfType<Variable>());
    }

    private static IEnumerable<(string Name, Argument Argument)> GetArguments(Activity activity)
    {
        if (activity is UnresolvedActivity unresolved)
        {
            return unresolved.Properties.Where(p => p.Value is Argument).Select(p => (MemberName(p.Key), (Argument)p.Value));
        }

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
        if (activity is not UnresolvedActivity unresolved)
        {
            return [];
        }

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

    private static string MemberName(string key) => key.Substring(key.LastIndexOf('.') + 1);

    /// <summary>A Visual Basic expression is written in brackets: "[x + 1]" is the expression "x + 1".</summary>
    private static string Unbracket(string value) =>
        value != null && value.Length > 1 && value[0] == '[' && value[^1] == ']' ? value[1..^1] : value;

    private static VariableModel ToVariable(Variable variable, IWorkflowElement owner) => new()
    {
        DisplayName = variable.Name,
        Type = variable.Type?.AssemblyQualifiedName,
        DefaultValue = variable.Default?.ToString(),
        DefinedExpression = variable.Default?.ToString(),
        ImmediateParent = owner
    };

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
