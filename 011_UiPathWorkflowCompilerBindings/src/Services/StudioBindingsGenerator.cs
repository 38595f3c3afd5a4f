/*
 * Builds the compiler Binding set for one workflow from its package binding JSON entries. It then
 * follows InvokeWorkflowFile activities into the invoked workflows and folds their bindings into
 * the caller's set. GenerateForWorkflow starts GenerateBindingsPerWorkflow, which seeds the result
 * from Container entries and from Collection entries linked to a Connection. That method then
 * walks the activity tree with GenerateBindingsRecursively and merges each invoked workflow's
 * result through UpdateFromInvokedBindings. A list of the workflow paths on the current call chain
 * stops cyclic invocations. A name set created per workflow level keeps generated names unique
 * within that level.
 */
#nullable disable
using System.Text.RegularExpressions;

using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.DataBaseServer.Shared.Models.Workflow;
using UiPath.Studio.ActivitiesInformation.PackageBindings;
using UiPath.Studio.ActivitiesInformation.PackageBindings.CompilerBindings;
using UiPath.Studio.ActivitiesInformation.PackageBindings.Models;
using UiPath.Studio.Shared;

namespace UiPath.WorkflowCompiler.Bindings.Services;

public class StudioBindingsGenerator
{
    private const string InvokeWorkflowType = "UiPath.Core.Activities.InvokeWorkflowFile";
    private const string WorkflowFileNameProperty = "WorkflowFileName";
    private const string InvokedActivitySeparator = "__"; // for readability purposes we use two underscores to separate the invoked workflow file name from the invoked activity name

    /// <summary>
    /// This dictionary is looked up with the WorkflowFileName expression stripped of double quotes,
    /// so keys must use exactly that form; a miss makes the invocation contribute nothing.
    /// </summary>
    private readonly Dictionary<string, IWorkflowModel> _allWorkflows;
    /// <summary>
    /// This dictionary is indexed by RelativePath with no fallback, so any visited workflow without
    /// an entry makes the indexer throw.
    /// </summary>
    private readonly Dictionary<string, List<PackageBindingsJsonModel>> _jsonBindingsPerWorkflow;

    public StudioBindingsGenerator(Dictionary<string, IWorkflowModel> allWorkflows, Dictionary<string, List<PackageBindingsJsonModel>> jsonBindingsPerWorkflow)
    {
        _allWorkflows = allWorkflows;
        _jsonBindingsPerWorkflow = jsonBindingsPerWorkflow;
    }

    public IReadOnlyCollection<Binding> GenerateForWorkflow(IWorkflowModel workflow)
    {
        // Each public call gets a fresh call-chain list. Only the values are returned, so the
        // package binding keys used for merging are dropped.
        var result = GenerateBindingsPerWorkflow(workflow, new List<string>());

        return result.Values;
    }

    private Dictionary<string, Binding> GenerateBindingsPerWorkflow(IWorkflowModel workflow, List<string> recursionDepth)
    {
        var workflowFilePath = workflow.RelativePath;
        // This is the cycle guard: if A invokes B and B invokes A, the inner call for A returns an
        // empty dictionary. The path is removed again on exit, so a workflow invoked from two
        // separate branches is expanded both times.
        if (recursionDepth.Contains(workflowFilePath))
            return new Dictionary<string, Binding>();

        recursionDepth.Add(workflowFilePath);

        var generatedNames = new HashSet<string>();
        // Names are reserved per level. Bindings coming from an invoked workflow get renamed in
        // the caller's set only when they pass through GenerateName.
        var bindingsResult = InitBindingsFromPackageBindings(_jsonBindingsPerWorkflow[workflowFilePath], generatedNames);

        // Generate bindings from activities
        var root = workflow.Root;
        if (root != null)
        {
            // The root itself is not inspected; the walk starts at its children.
            foreach (var child in root.Children)
            {
                GenerateBindingsRecursively(child, bindingsResult, generatedNames, recursionDepth);
            }
        }

        recursionDepth.Remove(workflowFilePath);

        return bindingsResult;
    }

    private void GenerateBindingsRecursively(IActivityModel activity, Dictionary<string, Binding> bindingsResult, HashSet<string> generatedNames, List<string> recursionDepth)
    {
        if (activity is null)
            return;

        // The check uses Contains rather than equality, so any type string that embeds the invoke
        // type name matches. The children of an invoke activity are not walked.
        if (activity.Type.Contains(InvokeWorkflowType))
        {
            var workflowFileNameArgument = activity.Arguments.FirstOrDefault(a => a is MemberModel { Name: WorkflowFileNameProperty });
            if (workflowFileNameArgument is null || workflowFileNameArgument.DefinedExpression is null)
                return;

            var workflowFileName = workflowFileNameArgument.DefinedExpression;
            // We want to remove the double quotes and keep the expression in regular format (e.g. path\\to\\file.xaml is ok)
            var fileName = workflowFileName.Replace("\"", string.Empty);
            if (!_allWorkflows.TryGetValue(fileName, out var workflow))
                return;
            // The shared recursionDepth list lets a cycle through several files be caught at any
            // depth.
            var fromBindingsResult = GenerateBindingsPerWorkflow(workflow, recursionDepth);
            // Only the bare file name becomes the prefix; for example, Sub/Flow.xaml gives Flow.
            var invokedWorkflowFileName = Path.GetFileNameWithoutExtension(workflow.RelativePath);

            UpdateFromInvokedBindings(bindingsResult, fromBindingsResult, activity, invokedWorkflowFileName, generatedNames);
        }
        else
        {
            foreach (var child in activity.Children)
            {
                GenerateBindingsRecursively(child, bindingsResult, generatedNames, recursionDepth);
            }
        }
    }

    /// <summary>
    /// Merges by the invoked result's keys. A key the caller already has gains the invoking
    /// activity id, an invoked-activity entry and renamed sub-bindings. A new key gets a fresh
    /// Binding prefixed with the invoked file name. The caller's dictionary is changed in place and
    /// also returned.
    /// </summary>
    private static Dictionary<string, Binding> UpdateFromInvokedBindings(Dictionary<string, Binding> existingBindings, Dictionary<string, Binding> newBindings, IActivityModel activity, string invokedWorkflowFileName, HashSet<string> generatedNames)
    {
        if (newBindings is null)
            return existingBindings;

        foreach (var (key, newBinding) in newBindings)
        {
            if (existingBindings.TryGetValue(key, out var binding))
            {
                UpdateBindingFromInvokedBinding(binding, newBinding, GetActivityId(activity), invokedWorkflowFileName, generatedNames);
            }
            else
            {
                var newInvokedBinding = CreateBindingFromInvokedBinding(newBinding, GetActivityId(activity), invokedWorkflowFileName, generatedNames);
                existingBindings[key] = newInvokedBinding;
            }
        }
        return existingBindings;
    }

    /// <summary>
    /// Example: binding Conn from Flow.xaml invoked by activity A1 becomes Flow__Conn, or
    /// Flow__Conn_1 when that name is taken. It gets ActivityIds [A1] and an invoked-activity entry
    /// that points back at the name Conn.
    /// </summary>
    private static Binding CreateBindingFromInvokedBinding(Binding fromBinding, string invokingActivityId, string parentPrefix, HashSet<string> generatedNames)
    {
        var newProperties = new Dictionary<string, BindingProperty>();
        foreach (var (key, property) in fromBinding.Value)
        {
            // We keep the generated name from the invoked workflow, so that it can also be used in the translators
            newProperties[key] = CreateBindingProperty(property, property.GeneratedName);
        }

        return new Binding(
            GenerateName(fromBinding.GeneratedName, generatedNames, parentPrefix),
            fromBinding.Type,
            activityIds: [invokingActivityId],
            invokedActivities: [new(invokingActivityId, fromBinding.GeneratedName)],
            value: newProperties,
            metadata: new(fromBinding.Metadata),
            subBindings: UpdateSubBindingsFromInvokedBinding(fromBinding, invokingActivityId, parentPrefix, generatedNames)
        );
    }

    private static void UpdateBindingFromInvokedBinding(Binding binding, Binding fromBinding, string invokingActivityId, string invokedWorkflowFileName, HashSet<string> generatedNames)
    {
        // The existing binding's name, type, value and metadata stay as they are; entries are only
        // appended. Invoking the same workflow several times therefore accumulates ids, invoked
        // entries and sub-bindings.
        binding.ActivityIds.Add(invokingActivityId);
        binding.InvokedActivitiesDictionary.Add(new(invokingActivityId, fromBinding.GeneratedName));
        binding.SubBindings.AddRange(UpdateSubBindingsFromInvokedBinding(fromBinding, invokingActivityId, invokedWorkflowFileName, generatedNames));
    }

    /// <summary>
    /// With a prefix, the cleaned invoked name and two underscores go in front of fromName;
    /// fromName itself is not sanitized here. The first free form is added to generatedNames and
    /// returned.
    /// </summary>
    private static string GenerateName(string fromName, HashSet<string> generatedNames, string invokedWorkflowFilePath = null)
    {
        var name = string.IsNullOrEmpty(invokedWorkflowFilePath)
            ? fromName
            : $"{ReplaceInvokedActivitySeparator(Sanitize(invokedWorkflowFilePath))}{InvokedActivitySeparator}{fromName}";
        if (generatedNames.Add(name))
            return name;

        // Append suffix for uniqueness if needed
        var suffixPattern = @"_\d+$";
        var regex = new Regex(suffixPattern);
        var baseName = regex.Replace(name, "");

        var basePattern = @"^" + Regex.Escape(baseName) + @"\d*$";
        var baseRegex = new Regex(basePattern);
        var generatedNamesMatches = generatedNames.Where(name => baseRegex.IsMatch(name)).Count();

        int suffixCounter = generatedNamesMatches;
        while (!generatedNames.Add($"{baseName}_{suffixCounter}"))
        {
            suffixCounter++;
        }
        return $"{baseName}_{suffixCounter}";
    }

    /// <summary>
    /// Each sub-binding is copied with a prefixed unique name and the invoking activity id. It also
    /// gets one invoked-activity entry per property generated name. Its property names are reserved
    /// again in the caller's set without a prefix. Nested sub-bindings are passed on without
    /// renaming.
    /// </summary>
    private static List<Binding> UpdateSubBindingsFromInvokedBinding(Binding fromBinding, string invokingActivityId, string invokedWorkflowFilePath, HashSet<string> generatedNames)
    {
        var subBindings = new List<Binding>();
        foreach (var binding in fromBinding.SubBindings)
        {
            var generatedName = GenerateName(binding.GeneratedName, generatedNames, invokedWorkflowFilePath);

            var invokedActivities = new List<InvokedActivityBinding>();
            foreach (var name in binding.Value.Select(p => p.Value.GeneratedName))
            {
                invokedActivities.Add(new InvokedActivityBinding(invokingActivityId, name));
            }

            var value = new Dictionary<string, BindingProperty>();
            foreach (var (propertyKey, property) in binding.Value)
            {
                // We keep the generated name from the invoked workflow file, so that it can also be used in the translators
                var keepPropertyGeneratedName = GenerateName(property.GeneratedName, generatedNames);
                value[propertyKey] = CreateBindingProperty(property, keepPropertyGeneratedName);
            }

            var subBinding = new Binding(
                generatedName,
                binding.Type,
                activityIds: [invokingActivityId],
                invokedActivities: invokedActivities,
                value: value,
                metadata: new(binding.Metadata),
                subBindings: new(binding.SubBindings)
            );
            subBindings.Add(subBinding);
        }
        return subBindings;
    }

    /// <summary>
    /// Container entries that share a Key collapse into one Binding that collects each entry's
    /// ActivityId; only the first entry supplies the names and properties. A Collection entry is
    /// attached only when its ParentResourceKey is Connection.&lt;key&gt; and a Container with that
    /// key exists; otherwise it is dropped. Containers are gathered first, so the list order does
    /// not matter. Example: Connection.mail attaches the entry under container mail.
    /// </summary>
    private static Dictionary<string, Binding> InitBindingsFromPackageBindings(List<PackageBindingsJsonModel> workflowJsonBindings, HashSet<string> generatedNames)
    {
        var compilerBindings = new Dictionary<string, Binding>();

        foreach (var binding in workflowJsonBindings.Where(b => b.Resource == BindingType.Container.ToString("G")))
        {
            if (compilerBindings.TryGetValue(binding.Key, out var compilerBinding))
            {
                compilerBinding!.ActivityIds.Add(binding.ActivityId);
            }
            else
            {
                var compilerNonConfigBinding = ToCompilerBinding(BindingType.Container, null, binding, generatedNames);
                compilerBindings.Add(binding.Key, compilerNonConfigBinding);
            }
        }

        // handle code generated Collections bindings linked to a Connection container
        foreach (var collectionBinding in workflowJsonBindings.Where(b => b.Resource == BindingType.Collection.ToString("G")))
        {
            if (collectionBinding.Metadata.TryGetValue("ParentResourceKey", out var parentKey) &&
                parentKey.StartsWith("Connection."))
            {
                var connectionKey = parentKey.Substring("Connection.".Length);
                if (compilerBindings.TryGetValue(connectionKey, out var parentContainer))
                {
                    parentContainer.SubBindings.Add(ToCompilerBinding(BindingType.Collection, null, collectionBinding, generatedNames));
                }
            }
        }

        return compilerBindings;
    }

    private static BindingProperty CreateBindingProperty(BindingProperty fromBindingProperty, string generatedName)
    {
        // We change the generatedName from the invoke workflow file, so that it can also be used in the translators
        return new BindingProperty(
            generatedName,
            fromBindingProperty.PropertyName,
            fromBindingProperty.MappedPropertyName,
            fromBindingProperty.DefaultValue,
            fromBindingProperty.IsExpression,
            fromBindingProperty.DisplayName,
            fromBindingProperty.Description
        );
    }

    /// <param name="invokingActivity">Null means compilerBinding is not based on an actual activity and we're generating it from a resource</param>
    private static Binding ToCompilerBinding(BindingType bindingType, IActivityModel? invokingActivity, PackageBindingsJsonModel binding, HashSet<string> generatedNames)
    {
        // Both callers in this class pass null, so this list starts empty. The binding's ids come
        // from the JSON entry's ActivityId, which the initializer below adds.
        var invokedActivityId = new List<string>();
        if (invokingActivity is not null)
        {
            invokedActivityId.Add(GetActivityId(invokingActivity));
        }

        string? prefix;
        // A container is named after its activity display name. Other types append the display
        // name of the property that the DisplayLabel metadata names, or of the first property when
        // no property has that key. Those entries therefore need DisplayLabel metadata, and also
        // at least one property when the label does not match a property key.
        if (bindingType == BindingType.Container)
        {
            prefix = binding.ActivityDisplayName;
        }
        else
        {
            var displayLabel = binding.Metadata["DisplayLabel"];
            string displayLabelValue;
            if (binding.Value.TryGetValue(displayLabel, out var value))
            {
                displayLabelValue = value.DisplayName;
            }
            else
            {
                // fallback going to first property
                displayLabelValue = binding.Value.First().Value.DisplayName;
            }

            prefix = binding.ActivityDisplayName + "_" + displayLabelValue;
        }

        // Collapsing runs of underscores means a generated prefix never contains the
        // two-underscore separator reserved for invoked names.
        prefix = GenerateName(ReplaceInvokedActivitySeparator(Sanitize(prefix)), generatedNames);
        // The initializers write into the copied metadata, overwriting any same-named keys, and
        // append the entry's ActivityId to the id list after any invoking-activity id.
        return new Binding(
            prefix,
            bindingType,
            invokedActivityId,
            new(),
            ToCompilerBindingProperty(binding, generatedNames),
            new(binding.Metadata),
            new()
        )
        {
            Metadata =
                {
                    ["CompilerActivityId"] = binding.ActivityId,
                    ["CompilerActivityDisplayName"] = binding.ActivityDisplayName,
                },
            ActivityIds =
                {
                    binding.ActivityId
                },
        };
    }

    /// <summary>
    /// When Id is null or empty, this falls back to the DefinedExpression of the property displayed
    /// as Id. It returns null when neither is present.
    /// </summary>
    private static string? GetActivityId(IActivityModel? activity)
    {
        if (activity is null)
        {
            return null;
        }

        if (string.IsNullOrEmpty(activity.Id))
        {
            var activityId = activity.Properties.FirstOrDefault(p => p.DisplayName == "Id");
            return activityId?.DefinedExpression;
        }

        return activity.Id;
    }

    /// <summary>
    /// Names come from the entry's ActivityId plus the mapped property name; for example, a1 with
    /// Folder gives a1_Folder, made unique in the workflow. Each property's key becomes its
    /// PropertyName.
    /// </summary>
    private static Dictionary<string, BindingProperty> ToCompilerBindingProperty(PackageBindingsJsonModel binding, HashSet<string> generatedNames)
    {
        var properties = new Dictionary<string, BindingProperty>();
        foreach (var (key, property) in binding.Value)
        {
            var generatedName = GenerateName(ReplaceInvokedActivitySeparator(Sanitize(binding.ActivityId + '_' + property.MappedPropertyName)), generatedNames);
            properties.Add(key, new BindingProperty(generatedName, key, property.MappedPropertyName, property.DefaultValue, property.IsExpression, property.DisplayName, property.Description));
        }
        return properties;
    }

    private static string Sanitize(string generatedName)
    {
        return generatedName.ToValidIdentifier('_', "C#");
    }

    /// <summary>
    /// The input is sanitized again before collapsing, so unsanitized input works too; for example,
    /// a__b_ collapses to a_b.
    /// </summary>
    private static string ReplaceInvokedActivitySeparator(string generatedName)
    {
        var sanitized = generatedName.ToValidIdentifier('_', "C#");
        // Collapse repeated underscores and remove trailing underscores
        return Regex.Replace(sanitized, "_+", "_").TrimEnd('_');
    }
}
