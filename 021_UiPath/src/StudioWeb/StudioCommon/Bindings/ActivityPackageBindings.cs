using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UiPath.StudioWeb.StudioCommon.Bindings.Json;

namespace UiPath.StudioWeb.StudioCommon.Bindings;

/// <summary>
/// Component that use activity package bindings file for containing associations between activities and resources. 
/// Bindings files have a <c>.json</c> extension and should be stored in the resources folder of activities package. 
/// Their schema should be <see href="https://json.schemastore.org/uipath-activitybindings.json">uipath-activitybindings.json</see>
/// </summary>
/// <remarks>
/// This class models the content of the bindings file
/// </remarks>
public class ActivityPackageBindings
{
    public const string BindingFileName = "ActivitiesBindings.json";

    public SortedDictionary<string, List<BindingDef>> ActivityBindings { get; set; }

    internal static JsonSerializerOptions GetSerializerOptions() => new()
    {
        PropertyNameCaseInsensitive = true, WriteIndented = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter() }
    };

    /// <summary>
    /// <para>Normalizes <paramref name="def"/> in memory representation.
    /// A normalized set of bindings is a set where each binding is linked to exactly one activity.
    /// As such, the input <paramref name="def"/> will be grouped by activity. If on any level a <see cref="BindingDef" /> is linked to zero or more than one activity,
    /// it will be duplicated for each activity in the list.</para>
    /// <para>Also for each <see cref="BindingDef" />, set its <see cref="BindingDef.DefaultValueSource"/> to <see cref="ValueSource"/> property if its value is <see cref="ValueSource.Default" />. It changes then recursively to all its children, if their value source is <see cref="ValueSource.Default" />.</para>
    /// <para>Also change the value source of root binding on value <see cref="ValueSource" />, if its value source is <see cref="ValueSource.Default" /> too.</para>
    /// </summary>
    /// <returns>A normalized <see cref="ActivityPackageBindings"/> instance, ready to be published by resource catalog service.</returns>
    internal static ActivityPackageBindings Denormalize(ActivityBindingsDef def)
    {
        var cache = new ActivityPackageBindings { ActivityBindings = [] };

        foreach (var binding in def.ActivityBindings ?? [])
        {
            ApplyDefaults(def, binding);

            foreach (var actv in (binding.Activities ?? []).OrderBy(a => a))
            {
                var concreteBinding = binding with { Activities = null };
                concreteBinding.SubBindings = FilterSubBindings(def, concreteBinding, actv).ToList();

                cache.ActivityBindings.TryGetValue(actv, out var bindings);
                if (bindings is null)
                {
                    bindings = [];
                    cache.ActivityBindings[actv] = bindings;
                }
                bindings.Add(concreteBinding);
            }
        }

        return cache;
    }

    private static void ApplyDefaults(ActivityBindingsDef def, BindingDef binding)
    {
        if (def.DefaultValueSource == ValueSource.Default)
            def.DefaultValueSource = ValueSource.Property;

        if (binding.DefaultValueSource == ValueSource.Default)
            binding.DefaultValueSource = def.DefaultValueSource;

        binding.PublishNullValues ??= def.PublishNullValues;
        binding.ApplyDefaults();
    }

    private static IEnumerable<BindingDef> FilterSubBindings(ActivityBindingsDef def, BindingDef binding, string actv)
    {
        foreach (var sub in binding.SubBindings ?? [])
        {
            if ((sub.Activities?.Count ?? 0) == 0 || sub.Activities.Contains(actv))
            {
                var concreteSub = sub with { Activities = null };
                concreteSub.SubBindings = FilterSubBindings(def, concreteSub, actv).ToList();

                yield return concreteSub;
            }
        }
    }

    /// <summary>
    /// Serializes the bindings to a json stream
    /// </summary>
    /// <remarks>Use <see cref="ActivityBindingsDef"/> when writing to json stream because it is the normalized format</remarks>
    /// <param name="stream">The output stream to which to serialize.</param>
    public void Serialize(Stream stream)
    {
        JsonSerializer.Serialize(stream, this, GetSerializerOptions());
        stream.Flush();
    }

    /// <summary>
    /// Creates a <see cref="ActivityPackageBindings"/> from a json stream
    /// </summary>
    /// <param name="stream">The input stream of the serialized bindings.</param>
    /// <returns>A <see cref="ActivityPackageBindings"/> representation of json data.</returns>
    public static ActivityPackageBindings Deserialize(Stream stream)
    {
        stream = TryRemoveBOM(stream);
        var cache = JsonSerializer.Deserialize<ActivityPackageBindings>(stream, GetSerializerOptions());
        cache.ActivityBindings ??= [];

        return cache;
    }

    private static Stream TryRemoveBOM(Stream stream)
    {
        if (!stream.CanSeek)
            // can't seek so no BOM
            return stream;

        var startPos = stream.Position;
        var bom = Encoding.UTF8.GetPreamble();
        var buff = new byte[bom.Length];
        var _ = stream.Read(buff, 0, buff.Length);
        if (!buff.SequenceEqual(bom))
            // no BOM found
            stream.Position = startPos;

        return stream;
    }

    /// <summary>
    /// Load the bindings file for an assembly
    /// </summary>
    /// <remarks>
    /// Loads the bindings file into the object representation. The method applies <see cref="ApplyDefaults"/> first, to
    /// set all default values of the file model and then <see cref="Denormalize"/>. The returned object is ready to be used by consumers of
    /// activity packages
    /// </remarks>
    /// <param name="assembly">The assembly from which to load the bindings file</param>
    /// <returns>A <see cref="ActivityPackageBindings"/> instance.</returns>
    public static ActivityPackageBindings LoadFrom(Assembly assembly) => LoadFrom(assembly, BindingFileName);

    internal static ActivityPackageBindings LoadFrom(Assembly assembly, string fileName)
    {
        var resourceName = assembly.GetManifestResourceNames()
            .SingleOrDefault(n => n.EndsWith(fileName, StringComparison.InvariantCultureIgnoreCase));

        if (string.IsNullOrEmpty(resourceName))
            return null;

        using var stream = assembly.GetManifestResourceStream(resourceName);
        using var stream2 = TryRemoveBOM(stream);
        var bindingsDef = JsonSerializer.Deserialize<ActivityBindingsDef>(stream2, GetSerializerOptions());
        return Denormalize(bindingsDef);
    }
}
