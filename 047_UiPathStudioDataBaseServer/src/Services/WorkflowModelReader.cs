/*
 * Loads a XAML workflow with ActivityXamlServices and walks its activity tree into ActivityModel
 * nodes. Read builds the workflow-level model: file name, path relative to the project, imported
 * namespaces and the DynamicActivity's arguments. It then caches the root's runtime metadata and
 * hands the root to ToModel. ToModel records each activity's type, arguments, properties and
 * bindings, then recurses into its child activities. The walk leaves out argument expressions,
 * expression activities and any activity already visited. Activities whose types could not be
 * loaded arrive as UnresolvedActivity and are described from their XML element and attributes
 * instead of reflection.
 */
using System;
using System.Activities;
using System.Activities.Expressions;
using System.Activities.XamlIntegration;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using UiPath.Studio.Activities.Api.PackageBindings;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.DataBaseServer.Shared.Models.Workflow;

namespace UiPath.Studio.DataBaseServer.Services;

/// <summary>
/// Reads a workflow file through the workflow runtime's XAML loader into the database's workflow
/// model: the activity tree with each activity's arguments and properties (as written), and the
/// package bindings registered for the activity's type.
/// </summary>
internal sealed class WorkflowModelReader
{
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Maps an activity type name to the binding metadata registered for it; either the function or
    /// its result may be null, and both mean no bindings.
    /// </summary>
    private readonly Func<string, IReadOnlyCollection<PackageBindingMetadata>> _bindingsMetadata;

    public WorkflowModelReader(IFileSystem fileSystem, Func<string, IReadOnlyCollection<PackageBindingMetadata>> bindingsMetadata)
    {
        _fileSystem = fileSystem;
        _bindingsMetadata = bindingsMetadata;
    }

    public WorkflowModel Read(string filePath, string projectFolder)
    {
        Activity loaded;
        using (var reader = _fileSystem.File.OpenText(filePath))
        {
            // The reader is closed before the model is built; a load failure leaves this method as
            // an exception for the caller to handle.
            loaded = ActivityXamlServices.Load(reader);
        }

        var dynamicActivity = loaded as DynamicActivity;
        // When the file loads as a DynamicActivity, the first activity that inspection returns for
        // it is taken as the root; otherwise the loaded activity itself is the root, and a
        // DynamicActivity with no inner activity leaves Root unset.
        var root = dynamicActivity == null ? loaded : WorkflowInspectionServices.GetActivities(dynamicActivity).FirstOrDefault();
        // RelativePath for folder C:\P and file C:\P\Sub\A.xaml is Sub\A.xaml.
        var workflow = new WorkflowModel
        {
            DisplayName = _fileSystem.Path.GetFileName(filePath),
            RelativePath = _fileSystem.Path.GetRelativePath(projectFolder, filePath),
            ImportedNamespaces = TextExpression.GetNamespacesForImplementation(loaded)?.ToList() ?? [],
            Arguments = dynamicActivity?.Properties
                .Where(p => p.Type != null && typeof(Argument).IsAssignableFrom(p.Type))
                .Select(p => (IArgumentModel)ToMember(p.Name, p.Value as Argument, null))
                .ToList() ?? [],
        };
        if (root != null)
        {
            // Caching metadata first prepares the tree that GetActivities walks and gives
            // activities the Ids the models copy.
            WorkflowInspectionServices.CacheMetadata(root);
            var rootModel = ToModel(root, null, new HashSet<Activity>());
            // Only the root gets this flag here; nested models keep the default.
            rootModel.IsRootOrActivityContainer = true;
            workflow.Root = rootModel;
        }

        return workflow;
    }

    private ActivityModel ToModel(Activity activity, ActivityModel parent, HashSet<Activity> seen)
    {
        // Marked before its children are visited, so an activity reachable twice is modelled once
        // and the recursion cannot loop.
        seen.Add(activity);
        var model = new ActivityModel
        {
            Id = activity.Id,
            DisplayName = activity.DisplayName,
            Type = activity is UnresolvedActivity unresolved ? GetTypeName(unresolved) : activity.GetType().FullName,
            Parent = parent,
        };
        var arguments = GetArguments(activity).ToList();
        // Arguments and properties must be set before bindings, since the bindings take their
        // values from this model's members.
        model.Arguments = arguments.Select(a => (IArgumentModel)ToMember(a.Name, a.Argument, model)).ToList();
        model.Properties = GetProperties(activity, model);
        model.PackageBindings = GetPackageBindings(model);

        // The expression activities bound to this activity's arguments are already captured as
        // member text, so they are kept out of Children along with any other expression activity.
        var expressions = arguments.Select(a => a.Argument.Expression).Where(e => e != null).ToHashSet();
        model.Children = WorkflowInspectionServices.GetActivities(activity)
            .Where(c => c != null && !expressions.Contains(c) && !IsExpression(c) && !seen.Contains(c))
            .Select(c => (IActivityModel)ToModel(c, model, seen))
            .ToList();
        return model;
    }

    /// <summary>
    /// An activity of a package that is not loaded is known by its element: "clr-namespace:N;assembly=A"
    /// gives "N.Name"; any other XML namespace gives the element name alone.
    /// </summary>
    private static string GetTypeName(UnresolvedActivity activity)
    {
        // Namespace "clr-namespace:My.Acts;assembly=My.Acts" with element "DoIt" gives
        // "My.Acts.DoIt"; any other namespace gives "DoIt".
        const string clrNamespace = "clr-namespace:";
        var xmlNamespace = activity.Namespace ?? string.Empty;
        return xmlNamespace.StartsWith(clrNamespace, StringComparison.Ordinal)
            ? xmlNamespace.Substring(clrNamespace.Length).Split(';')[0] + "." + activity.TypeName
            : activity.TypeName;
    }

    /// <summary>
    /// Text expressions, and any activity in Literal's own namespace, count as expressions rather
    /// than children.
    /// </summary>
    private static bool IsExpression(Activity activity) =>
        activity is ITextExpression || activity.GetType().Namespace == typeof(Literal<>).Namespace;

    private static IEnumerable<(string Name, Argument Argument)> GetArguments(Activity activity)
    {
        if (activity is UnresolvedActivity unresolved)
        {
            // An unresolved activity's argument values come from its parsed properties; a key such
            // as "Owner.Prop" becomes "Prop".
            return unresolved.Properties.Where(p => p.Value is Argument).Select(p => (MemberName(p.Key), (Argument)p.Value));
        }

        // Public, non-indexed properties of an Argument type, except Result, with a value set.
        return activity.GetType().GetProperties()
            .Where(p => typeof(Argument).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0 && p.Name != nameof(ActivityWithResult.Result))
            .Select(p => (p.Name, (Argument)p.GetValue(activity)))
            .Where(a => a.Item2 != null);
    }

    /// <summary>The attributes of an activity that is not loaded: each a property set to the text the file has.</summary>
    private static IReadOnlyCollection<IPropertyModel> GetProperties(Activity activity, ActivityModel owner)
    {
        if (activity is not UnresolvedActivity unresolved)
        {
            return [];
        }

        // Attributes come first, then properties whose value is text; both go through the bracket
        // rule.
        return unresolved.Attributes.Select(a => (a.Key, a.Value))
            .Concat(unresolved.Properties.Where(p => p.Value is string).Select(p => (p.Key, (string)p.Value)))
            .Select(p => (IPropertyModel)ToMember(MemberName(p.Item1), p.Item2, owner))
            .ToList();
    }

    /// <summary>
    /// A key without a dot gives -1 + 1 = 0, so the whole key stays.
    /// </summary>
    private static string MemberName(string key) => key.Substring(key.LastIndexOf('.') + 1);

    private static MemberModel ToMember(string name, Argument argument, IWorkflowElement owner)
    {
        var expression = argument?.Expression;
        // For a Literal<T> the member text is its Value, e.g. a Literal<int> of 5 gives "5"; any
        // other expression uses its ToString.
        var isLiteral = expression != null && expression.GetType().IsGenericType && expression.GetType().GetGenericTypeDefinition() == typeof(Literal<>);
        var member = new MemberModel
        {
            Name = name,
            DefinedExpression = isLiteral ? expression.GetType().GetProperty("Value")?.GetValue(expression)?.ToString() : expression?.ToString(),
            ImmediateParent = owner
        };
        member.Type = argument?.ArgumentType?.FullName;
        // No argument means In; the two direction enums map by numeric value.
        member.Direction = (UiPath.Studio.Analyzer.Models.ArgumentDirection)(argument?.Direction ?? System.Activities.ArgumentDirection.In);
        // A member with no expression counts as literal, with null text.
        member.IsLiteral = expression == null || isLiteral;
        return member;
    }

    /// <summary>A value as written: "[x + 1]" is the expression "x + 1", any other text is a literal.</summary>
    private static MemberModel ToMember(string name, string text, IWorkflowElement owner)
    {
        // "[]" is an expression with empty text; "[" alone, or null, is a literal.
        var isExpression = text != null && text.Length > 1 && text[0] == '[' && text[^1] == ']';
        return new MemberModel
        {
            Name = name,
            Type = typeof(string).FullName,
            DefinedExpression = isExpression ? text[1..^1] : text,
            IsLiteral = !isExpression,
            ImmediateParent = owner
        };
    }

    /// <summary>
    /// The bindings registered for the activity's type: the binding's key, description and
    /// properties take the values the activity sets on the members the registration names.
    /// </summary>
    private IReadOnlyCollection<IPackageBindingModel> GetPackageBindings(ActivityModel activity)
    {
        var registered = _bindingsMetadata?.Invoke(activity.Type) ?? [];
        // The index keeps Ids apart when one type has several registrations of the same binding
        // type, e.g. activity "1.3", type "Queue", second entry gives "1.3_Queue_1".
        return registered.Select((metadata, index) => (IPackageBindingModel)new Shared.Models.JobArgs.PackageBindingReference
        {
            Id = $"{activity.Id}_{metadata.BindingType}_{index}",
            BindingType = metadata.BindingType,
            ActivityId = activity.Id,
            ActivityDisplayName = activity.DisplayName,
            Key = ToBindingProperty(activity, metadata.Key),
            Description = ToBindingProperty(activity, metadata.Description),
            Properties = (metadata.PropertiesMetadata ?? []).Select(p => ToBindingProperty(activity, p)).ToList(),
            MetadataV2 = (metadata.Metadata ?? []).Select(p => ToBindingProperty(activity, p)).ToList(),
        }).ToList();
    }

    private static PackageBindingProperty ToBindingProperty(ActivityModel activity, PropertyMetadata metadata)
    {
        if (metadata == null)
        {
            return null;
        }

        // The first member with the registered name wins, arguments before properties.
        var member = activity.Arguments.Concat<IMemberModel>(activity.Properties)
            .OfType<MemberModel>()
            .FirstOrDefault(m => m.Name == metadata.PropertyName);
        // The contract name, when set, takes the place of the property name; with no matching
        // member the value is null and IsExpression is false.
        return new PackageBindingProperty
        {
            Name = metadata.ContractName ?? metadata.PropertyName,
            Value = member?.DefinedExpression,
            IsExpression = member != null && !member.IsLiteral,
            DisplayName = metadata.PropertyName,
            MappedPropertyName = metadata.PropertyName
        };
    }
}
