/*
 * Builds a workflow's bindings from its JSON binding records, then merges in the bindings of the
 * workflows it invokes through invoke-file activities, walking the activity tree depth first. The
 * constructor supplies two dictionaries keyed by relative workflow path, and every call shares
 * them. Names are made from display names and ids, turned into identifiers, and made unique within
 * one workflow's name set; bindings taken from an invoked workflow get the invoked file name as a
 * prefix. A list of the workflows on the current invoke path stops cycles.
 */
using System.Text.RegularExpressions;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.DataBaseServer.Shared.Models.Workflow;
using UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings;
using UiPath.Studio.Plugin.Workflow.Contracts.PackageBindings.Models;
using UiPath.Studio.Shared;

namespace UiPath.Studio.Workflow.Shared.PackageBindings;

public class StudioBindingsGenerator
{
    /// <summary>
    /// Matched with Contains, so any activity type string that holds this text is treated as an
    /// invoke.
    /// </summary>
    private const string InvokeWorkflowType = "UiPath.Core.Activities.InvokeWorkflowFile";
    private const string WorkflowFileNameProperty = "WorkflowFileName";
    /// <summary>
    /// Joins the invoked file name to an inherited binding name, so file Login and binding Send
    /// give Login__Send.
    /// </summary>
    private const string InvokedActivitySeparator = "__";

    /// <summary>
    /// Looked up with the invoke activity's file-name expression minus its quotes, so keys must
    /// match that text exactly.
    /// </summary>
    private readonly Dictionary<string, IWorkflowModel> _allWorkflows;
    private readonly Dictionary<string, List<PackageBindingsJsonModel>> _jsonBindingsPerWorkflow;

    public StudioBindingsGenerator(Dictionary<string, IWorkflowModel> allWorkflows, Dictionary<string, List<PackageBindingsJsonModel>> jsonBindingsPerWorkflow)
    {
        _allWorkflows = allWorkflows;
        _jsonBindingsPerWorkflow = jsonBindingsPerWorkflow;
    }

    /// <summary>
    /// Starts with an empty invoke path and returns only the values; the keys are the JSON binding
    /// keys.
    /// </summary>
    public IReadOnlyCollection<Binding> GenerateForWorkflow(IWorkflowModel workflow) => GenerateBindingsPerWorkflow(workflow, []).Values;

    /// <summary>
    /// Returns bindings keyed by JSON binding key. If A invokes B and B invokes A, the inner call
    /// for A finds A on the path and returns an empty map, so the cycle adds nothing.
    /// </summary>
    private Dictionary<string, Binding> GenerateBindingsPerWorkflow(IWorkflowModel workflow, List<string> recursionDepth)
    {
        string relativeWorkflowPath = workflow.RelativePath;
        if (recursionDepth.Contains(relativeWorkflowPath))
        {
            return [];
        }

        recursionDepth.Add(relativeWorkflowPath);

        var generatedNames = new HashSet<string>();
        // Each workflow, an invoked one too, has its own name set, so its names are the ones its own
        // generation gives; bindings taken over from an invoked workflow get names unique in the
        // caller's set. The indexer throws if the workflow has no entry in the JSON bindings.
        var registryNames = InitBindingsFromPackageBindings(_jsonBindingsPerWorkflow[relativeWorkflowPath], generatedNames);

        var root = workflow.Root;
        // A workflow without a root yields only the bindings read from its JSON records.
        if (root != null)
        {
            foreach (var activity in root.Children)
            {
                GenerateBindingsRecursively(activity, registryNames, generatedNames, recursionDepth);
            }
        }

        // The workflow is removed after its walk, so a workflow invoked from two separate branches
        // is generated each time instead of being taken for a cycle.
        recursionDepth.Remove(relativeWorkflowPath);
        return registryNames;
    }

    /// <summary>
    /// An invoke activity stops the descent into its own children and merges the invoked workflow's
    /// bindings instead. Every other activity is only walked through to reach its children.
    /// </summary>
    private void GenerateBindingsRecursively(IActivityModel? activity,
        Dictionary<string, Binding> bindingsResult,
        HashSet<string> generatedNames,
        List<string> recursionDepth)
    {
        if (activity == null)
        {
            return;
        }

        if (activity.Type.Contains(InvokeWorkflowType))
        {
            var fileNameArgument = activity.Arguments.FirstOrDefault(a => a is MemberModel { Name: WorkflowFileNameProperty });
            // An invoke with no defined file name, or one naming a workflow absent from the map,
            // adds nothing.
            if (fileNameArgument?.DefinedExpression == null)
            {
                return;
            }

            // Only double quotes are removed, so the literal "Sub.xaml" becomes Sub.xaml, and any
            // other expression is looked up as written.
            string invokedWorkflowFilePath = fileNameArgument.DefinedExpression.Replace("\"", string.Empty);
            if (!_allWorkflows.TryGetValue(invokedWorkflowFilePath, out var invokedWorkflow))
            {
                return;
            }

            // The invoked workflow is generated with its own name set; only the merge below uses
            // the caller's set.
            Dictionary<string, Binding> invokedBindings = GenerateBindingsPerWorkflow(invokedWorkflow, recursionDepth);
            string invokedWorkflowFileNameWithoutExtension = Path.GetFileNameWithoutExtension(invokedWorkflow.RelativePath);

            UpdateFromInvokedBindings(bindingsResult, invokedBindings, activity, invokedWorkflowFileNameWithoutExtension, generatedNames);

            return;
        }

        foreach (var child in activity.Children)
        {
            GenerateBindingsRecursively(child, bindingsResult, generatedNames, recursionDepth);
        }
    }

    /// <summary>
    /// Merges by binding key. A key the caller already has gains the invoking activity id, an
    /// invoked-activity record and renamed copies of the sub bindings. A new key gets a fresh
    /// binding whose name carries the file prefix. The dictionary passed in is mutated and
    /// returned.
    /// </summary>
    private static Dictionary<string, Binding> UpdateFromInvokedBindings(Dictionary<string, Binding> existingBindings,
        Dictionary<string, Binding> newBindings,
        IActivityModel activity,
        string invokedWorkflowFileName,
        HashSet<string> generatedNames)
    {
        if (newBindings == null)
        {
            return existingBindings;
        }

        foreach (var (bindingKey, sourceBindingToMerge) in newBindings)
        {
            if (existingBindings.TryGetValue(bindingKey, out var targetBinding))
            {
                UpdateBindingFromInvokedBinding(targetBinding, sourceBindingToMerge, GetActivityId(activity), invokedWorkflowFileName, generatedNames);
            }
            else
            {
                var newNonInvokedBinding = CreateBindingFromInvokedBinding(sourceBindingToMerge, GetActivityId(activity), invokedWorkflowFileName, generatedNames);
                existingBindings[bindingKey] = newNonInvokedBinding;
            }
        }

        return existingBindings;
    }

    /// <summary>
    /// Property names are copied unchanged; only the binding name gets the prefix and a uniqueness
    /// check. The InvokedActivityBinding pairs the invoking activity with the name the binding had
    /// inside the invoked workflow.
    /// </summary>
    private static Binding CreateBindingFromInvokedBinding(Binding fromBinding, string invokingActivityId, string invokedWorkflowFilePath, HashSet<string> generatedNames)
    {
        var createdNewProperties = new Dictionary<string, BindingProperty>();
        foreach (var pair in fromBinding.Value)
        {
            var newBindingProperty = pair.Value;
            var generatedName = newBindingProperty.GeneratedName;

            createdNewProperties[pair.Key] = CreateBindingProperty(newBindingProperty, generatedName);
        }

        return new Binding(
            generatedName: GenerateName(fromBinding.GeneratedName, generatedNames, invokedWorkflowFilePath),
            bindingType: fromBinding.Type,
            activityIds: [invokingActivityId],
            invokedActivities: [new InvokedActivityBinding(invokingActivityId, fromBinding.GeneratedName)],
            value: createdNewProperties,
            metadata: new Dictionary<string, string>(fromBinding.Metadata),
            subBindings: UpdateSubBindingsFromInvokedBinding(fromBinding, invokingActivityId, invokedWorkflowFilePath, generatedNames)
        );
    }

    private static void UpdateBindingFromInvokedBinding(Binding binding, Binding fromBinding, string invokingActivityId, string invokedWorkflowFileName, HashSet<string> generatedNames)
    {
        // Mutates the binding already held by the caller; its name and properties stay as they
        // were.
        binding.ActivityIds.Add(invokingActivityId);
        binding.InvokedActivitiesDictionary.Add(new InvokedActivityBinding(invokingActivityId, fromBinding.GeneratedName));
        binding.SubBindings.AddRange(UpdateSubBindingsFromInvokedBinding(fromBinding, invokingActivityId, invokedWorkflowFileName, generatedNames));
    }

    /// <summary>
    /// The candidate is prefix__name when a file is given, otherwise the name itself. For example,
    /// with the set {Send} and candidate Send, the base is Send and only Send matches the pattern,
    /// so the count is 1 and Send_1 is returned. Another Send then counts 1 again, finds Send_1
    /// taken, and returns Send_2.
    /// </summary>
    private static string GenerateName(string fromName, HashSet<string> generatedNames, string? invokedWorkflowFilePath = null)
    {
        string originalName = string.IsNullOrEmpty(invokedWorkflowFilePath)
            ? fromName
            : $"{ReplaceInvokedActivitySeparator(Sanitize(invokedWorkflowFilePath)!)}{InvokedActivitySeparator}{fromName}";

        if (generatedNames.Add(originalName))
        {
            return originalName;
        }

        // Handles the specific case in which a generated name is repeated. Creates a unique identifier for it.
        // If a name is "FileExists_2", the generated name is "FileExists".
        string pattern = @"_\d+$";
        Regex rgx = new Regex(pattern);
        var baseName = rgx.Replace(originalName, "");

        // The suffix starts from the number of names made of the base name followed by digits and grows until it is free
        pattern = $"^{Regex.Escape(baseName)}\\d*$";
        rgx = new Regex(pattern);
        // Names with an underscore before their digits, such as Send_1, do not match this pattern,
        // so the count is only a starting point; the loop finds the first free suffix.
        int existingNameCount = generatedNames.Where(name => rgx.IsMatch(name)).Count();

        while (!generatedNames.Add($"{baseName}_{existingNameCount}"))
        {
            existingNameCount++;
        }

        // The loop's last successful Add has already recorded this name in the set.
        return $"{baseName}_{existingNameCount}";
    }

    /// <summary>
    /// When a file is invoked, its bindings might have sub bindings themselves (e.g. Connection which belongs to a Database activity).
    /// We need to propagate this information in order to be able to replace the correct arguments.
    /// </summary>
    private static List<Binding> UpdateSubBindingsFromInvokedBinding(
        Binding fromBinding,
        string invokingActivityId,
        string invokedWorkflowFilePath,
        HashSet<string> generatedNames)
    {
        // Each sub binding is copied with a prefixed unique name and tied to the invoking
        // activity. Its own sub bindings go into a new list that holds the same Binding objects.
        var newSubBindings = new List<Binding>();
        foreach (var subBinding in fromBinding.SubBindings)
        {
            var subBindingName = GenerateName(subBinding.GeneratedName, generatedNames, invokedWorkflowFilePath);

            var invokedActivities = new List<InvokedActivityBinding>();
            // One record per property, pairing the invoking activity with that property's name in
            // the invoked workflow.
            foreach (var propertyGeneratedName in subBinding.Value.Select(p => p.Value.GeneratedName))
            {
                invokedActivities.Add(new InvokedActivityBinding(invokingActivityId, propertyGeneratedName));
            }

            var createdNewProperties = new Dictionary<string, BindingProperty>();
            foreach (var pair in subBinding.Value)
            {
                var newBindingProperty = pair.Value;
                // Unlike the top-level copy, sub-binding property names are made unique in the
                // caller's set, but without the file prefix.
                var generatedName = GenerateName(newBindingProperty.GeneratedName, generatedNames);

                createdNewProperties[pair.Key] = CreateBindingProperty(newBindingProperty, generatedName);
            }

            var newSubBinding = new Binding(
                generatedName: subBindingName,
                bindingType: subBinding.Type,
                activityIds: [invokingActivityId],
                invokedActivities: invokedActivities,
                value: createdNewProperties,
                metadata: new Dictionary<string, string>(subBinding.Metadata),
                subBindings: [.. subBinding.SubBindings]
            );

            newSubBindings.Add(newSubBinding);
        }

        return newSubBindings;
    }

    /// <summary>
    /// Activity records are read first so that connection records can find their parent by key.
    /// Records that share a key become one binding that collects every activity id. A connection
    /// record is kept only when its ParentResourceKey metadata reads Connection.&lt;key&gt; for an
    /// activity already read; any other connection record is dropped.
    /// </summary>
    private static Dictionary<string, Binding> InitBindingsFromPackageBindings(List<PackageBindingsJsonModel> workflowJsonBindings, HashSet<string> generatedNames)
    {
        var bindingsResult = new Dictionary<string, Binding>();

        // Handle activities
        foreach (var binding in workflowJsonBindings.Where(b => b.Resource == BindingType.Activity.ToString("G")))
        {
            var bindingKey = binding.Key;
            if (bindingsResult.TryGetValue(bindingKey, out var existingBinding))
            {
                existingBinding.ActivityIds.Add(binding.ActivityId);
            }
            else
            {
                // Passing no invoking activity leaves the id list empty until the initializer adds
                // the record's own ActivityId.
                Binding bindingFormat = ToCompilerBinding(BindingType.Activity, null, binding, generatedNames);
                bindingsResult.Add(binding.Key, bindingFormat);
            }
        }

        // Handle activities connections
        foreach (var binding in workflowJsonBindings.Where(b => b.Resource == BindingType.ActivityConnection.ToString("G")))
        {
            if (binding.Metadata.TryGetValue("ParentResourceKey", out string? parentResourceKey)
                && parentResourceKey.StartsWith("Connection."))
            {
                // For example, Connection.abc yields abc.
                string parentActivityResourceKey = parentResourceKey["Connection.".Length..];

                if (bindingsResult.TryGetValue(parentActivityResourceKey, out var existingBinding))
                {
                    existingBinding.SubBindings.Add(ToCompilerBinding(BindingType.ActivityConnection, null, binding, generatedNames));
                }
            }
        }

        return bindingsResult;
    }

    private static BindingProperty CreateBindingProperty(
        BindingProperty fromBindingProperty,
        string? generatedName) => new(
        generatedName,
        fromBindingProperty.PropertyName,
        fromBindingProperty.MappedPropertyName,
        fromBindingProperty.DefaultValue,
        fromBindingProperty.IsExpression,
        fromBindingProperty.DisplayName,
        fromBindingProperty.Description);

    /// <summary>
    /// Activity bindings are named after the activity's display name. Connection bindings add the
    /// display name of the property keyed by the DisplayLabel metadata, or of the first property if
    /// that key is absent. For example, Run Query with a Connection label gives Run
    /// Query_Connection before sanitizing. If DisplayLabel metadata is missing, the indexer throws;
    /// if there are no properties, First throws.
    /// </summary>
    private static Binding ToCompilerBinding(BindingType bindingType, IActivityModel? invokingActivity, PackageBindingsJsonModel binding, HashSet<string> generatedNames)
    {
        var invokedActivitiesList = new List<string>();
        if (invokingActivity != null)
        {
            invokedActivitiesList.Add(GetActivityId(invokingActivity));
        }

        string name;
        if (bindingType == BindingType.Activity)
        {
            name = binding.ActivityDisplayName;
        }
        else
        {
            string propertiesDisplayKey = binding.Metadata["DisplayLabel"];
            string propertiesDisplayName;
            if (binding.Value.TryGetValue(propertiesDisplayKey, out var display))
            {
                propertiesDisplayName = display.DisplayName;
            }
            else
            {
                propertiesDisplayName = binding.Value.First().Value.DisplayName;
            }

            name = $"{binding.ActivityDisplayName}_{propertiesDisplayName}";
        }

        // The name is made into an identifier, its underscore runs are collapsed and trailing
        // underscores trimmed, and it is then made unique.
        name = GenerateName(ReplaceInvokedActivitySeparator(Sanitize(name)!), generatedNames);

        // The initializer runs after the constructor: it writes the two compiler keys into the
        // copied metadata, overwriting any with the same key, and appends the record's ActivityId
        // to the ids.
        return new Binding(
            generatedName: name,
            bindingType: bindingType,
            activityIds: invokedActivitiesList,
            invokedActivities: [],
            value: ToCompilerBindingProperty(binding, generatedNames),
            metadata: new Dictionary<string, string>(binding.Metadata),
            subBindings: [])
        {
            Metadata =
            {
                ["CompilerActivityId"] = binding.ActivityId,
                ["CompilerActivityDisplayName"] = binding.ActivityDisplayName,
            },
            ActivityIds = { binding.ActivityId },
        };
    }

    /// <summary>
    /// Prefers the model's Id, then falls back to the defined expression of a property displayed as
    /// Id. Returns null when neither exists.
    /// </summary>
    private static string? GetActivityId(IActivityModel? activity)
    {
        if (activity == null)
        {
            return null;
        }

        if (!string.IsNullOrEmpty(activity.Id))
        {
            return activity.Id;
        }

        return activity
            .Properties
            .FirstOrDefault(p => p.DisplayName == "Id")?.DefinedExpression;
    }

    /// <summary>
    /// Each property is named from ActivityId_MappedPropertyName, turned into an identifier and
    /// made unique in the set; the record's key becomes the property name.
    /// </summary>
    private static Dictionary<string, BindingProperty> ToCompilerBindingProperty(PackageBindingsJsonModel binding, HashSet<string> generatedNames)
    {
        var properties = new Dictionary<string, BindingProperty>();
        foreach (var pair in binding.Value)
        {
            var key = pair.Key;
            var value = pair.Value;
            var generatedName = GenerateName(
                ReplaceInvokedActivitySeparator(Sanitize($"{binding.ActivityId}_{value.MappedPropertyName}")!),
                generatedNames);

            properties.Add(key, new(
                generatedName,
                key,
                value.MappedPropertyName,
                value.DefaultValue,
                value.IsExpression,
                value.DisplayName,
                value.Description));
        }

        return properties;
    }

    private static string? Sanitize(string? generatedName)
        => generatedName?.ToValidIdentifier('_', "C#");

    /// <summary>
    /// The regex step turns a__b_ into a_b, which keeps double underscores out of generated names
    /// so that InvokedActivitySeparator alone marks the file prefix.
    /// </summary>
    private static string ReplaceInvokedActivitySeparator(string generatedName)
    {
        return Regex.Replace(generatedName.ToValidIdentifier('_', "C#")!, "_+", "_").TrimEnd('_');
    }
}
