/*
 * Models a bindings file as JSON and supplies the converters that read it: a root holds a
 * package-wide value source, a null-publishing flag and a list of bindings, and each binding holds
 * key, description, value and argument entries plus nested sub-bindings. After deserialization,
 * ApplyDefaults walks a binding and then its sub-bindings from the top down. On the way it
 * replaces each ValueSource.Default with the parent's DefaultValueSource and fills an unset
 * PublishNullValues from the parent. The parent's own defaults must therefore be resolved before
 * the call. Values may be written either as a bare string or as an object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace UiPath.StudioWeb.StudioCommon.Bindings.Json;

/// <summary>
/// The root element for a set of activity package bindings.
/// </summary>
/// <remarks>Json rappresentation for an ActivitiesBindings.json</remarks>
internal class ActivityBindingsDef
{
    /// <summary>
    /// A non-string token or a name that does not parse reads as Default, which is later replaced
    /// by the package-level fallback.
    /// </summary>
    [JsonConverter(typeof(ValueSourceConverter))]
    public ValueSource DefaultValueSource { get; set; }
    public List<BindingDef> ActivityBindings { get; set; }
    /// <summary>
    /// A plain bool, so there is always a value for bindings to inherit when their own nullable
    /// flag is unset.
    /// </summary>
    public bool PublishNullValues { get; set; } = false;
}

public record BindingDef
{
    /// <summary>
    /// A root binding whose set is null or empty yields no entries after denormalization. On a
    /// sub-binding, null or empty means it applies to every activity of its parent.
    /// </summary>
    public HashSet<string> Activities { get; set; } = null;
    public string Type { get; set; } = null;
    /// <summary>
    /// Nullable so that null means "inherit from the parent", which the ??= assignments rely on.
    /// </summary>
    public bool? PublishNullValues { get; set; } = null;

    [JsonConverter(typeof(ValueDefConverter))]
    public ValueDef Key { get; set; } = null;
    [JsonConverter(typeof(ValueDefConverter))]
    public ValueDef Description { get; set; } = null;
    [JsonConverter(typeof(ValueDictionaryConverter))]
    public ValueDefDictionary Values { get; set; } = null;
    [JsonConverter(typeof(ValueDictionaryConverter))]
    public ValueDefDictionary Arguments { get; set; } = null;

    /// <summary>
    /// For JSON Serialization
    /// </summary>
    public List<BindingDef> SubBindings { get; set; } = null;

    public string FromInstanceProperty { get; set; } = null;
    [JsonConverter(typeof(ValueSourceConverter))]
    public ValueSource DefaultValueSource { get; set; } = ValueSource.Default;

    /// <summary>
    /// Returns a new binding parsed from str and leaves this one unchanged, apart from the
    /// Activities set, which is shared by reference.
    /// </summary>
    public BindingDef LoadAndMergeFrom(string str)
    {
        var other = JsonSerializer.Deserialize<BindingDef>(str, ActivityPackageBindings.GetSerializerOptions());
        // Any Activities present in str are discarded in favour of this binding's set.
        other.Activities = Activities;

        if (other.DefaultValueSource == ValueSource.Default)
            other.DefaultValueSource = DefaultValueSource;

        other.PublishNullValues ??= PublishNullValues;
        // Runs after inheritance, so inherited values reach the entries. For example, if this
        // source is Constant and str holds "Key":"abc", the key ends as Constant.
        other.ApplyDefaults();

        return other;
    }

    internal void ApplyDefaults()
    {
        // Only entries still at Default are overwritten; explicitly set sources are kept.
        ApplyDefaults(Key);
        ApplyDefaults(Description);
        ApplyDefaults(Arguments?.Select(a => a.Value));
        ApplyDefaults(Values?.Select(a => a.Value));

        // Each child inherits before it recurses. For a chain Property → Default → Default, both
        // descendants end as Property.
        foreach (var binding in SubBindings ?? [])
        {
            if (binding.DefaultValueSource == ValueSource.Default)
                binding.DefaultValueSource = DefaultValueSource;

            binding.PublishNullValues ??= PublishNullValues;
            binding.ApplyDefaults();
        }
    }

    private void ApplyDefaults(IEnumerable<ValueDef> values)
    {
        if (values is null)
            return;

        foreach (var value in values)
            ApplyDefaults(value);
    }

    private void ApplyDefaults(ValueDef value)
    {
        if (value is null)
            return;

        if (value.ValueSource == ValueSource.Default)
            value.ValueSource = DefaultValueSource;
    }
}

internal class ValueDefConverter : JsonConverter<ValueDef>
{
    public override ValueDef Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
    {
        // Shorthand form: "Key":"abc" gives Value "abc" with source Default, which is resolved
        // later by ApplyDefaults.
        if (reader.TokenType == JsonTokenType.String)
        {
            var str = reader.GetString();
            return new ValueDef { Value = str, ValueSource = ValueSource.Default };
        }

        // Object form: the node is deserialized with fresh options, so setters such as Constant
        // and Property apply.
        var json = JsonNode.Parse(ref reader);
        return JsonSerializer.Deserialize<ValueDef>(json?.AsObject(), ActivityPackageBindings.GetSerializerOptions());
    }

    public override void Write(Utf8JsonWriter writer, ValueDef value, JsonSerializerOptions options)
    {
        // Always writes the object form, using the caller's options.
        JsonSerializer.Serialize(writer, value, options);
    }
}

internal class ValueSourceConverter : JsonConverter<ValueSource>
{
    public override ValueSource Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.String)
            return ValueSource.Default;

        return System.Enum.TryParse<ValueSource>(reader.GetString(), out var result) ? result : ValueSource.Default;
    }

    public override void Write(Utf8JsonWriter writer, ValueSource value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.ToString());
    }
}

internal class ValueDictionaryConverter : JsonConverter<ValueDefDictionary>
{
    public override ValueDefDictionary Read(ref Utf8JsonReader reader, System.Type typeToConvert, JsonSerializerOptions options)
    {
        // Expects a JSON object whose property names become the dictionary keys.
        var json = JsonNode.Parse(ref reader).AsObject();

        var dict = new ValueDefDictionary();
        var opt = ActivityPackageBindings.GetSerializerOptions();
        // Registering ValueDefConverter lets each entry be either a string or an object. For
        // example, {"a":"x","b":{"Property":"Id"}} yields a with source Default and b with source
        // Property.
        opt.Converters.Add(new ValueDefConverter());

        foreach (var item in json)
            dict[item.Key] = JsonSerializer.Deserialize<ValueDef>(item.Value, opt);

        return dict;
    }

    public override void Write(Utf8JsonWriter writer, ValueDefDictionary value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();

        // A null dictionary falls back to an empty sequence, which writes {}.
        foreach (var property in (IEnumerable<KeyValuePair<string, ValueDef>>)value ?? Enumerable.Empty<KeyValuePair<string, ValueDef>>())
        {
            writer.WritePropertyName(property.Key);
            JsonSerializer.Serialize(writer, property.Value, options);
        }

        writer.WriteEndObject();
    }
}

public record ValueDef
{
    public string Value { get; set; } = null;

    [JsonConverter(typeof(ValueSourceConverter))]
    public ValueSource ValueSource { get; set; } = ValueSource.Default;

    /// <summary>
    /// Write-only, so JSON {"Constant":"abc"} sets both the value and its source in one step.
    /// Serialization emits Value and ValueSource instead.
    /// </summary>
    public string Constant
    {
        set
        {
            Value = value;
            ValueSource = ValueSource.Constant;
        }
    }
    /// <summary>
    /// Same pattern as Constant, but marks the value as read from a property.
    /// </summary>
    public string Property
    {
        set
        {
            Value = value;
            ValueSource = ValueSource.Property;
        }
    }
}
