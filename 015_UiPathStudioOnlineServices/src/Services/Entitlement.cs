/*
 * Represents a named entitlement whose optional JSON metadata is parsed lazily into typed content.
 * The parse happens once, case-insensitively, and a parse error yields null content.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UiPath.Studio.OnlineServices.Services;

public sealed class Entitlement
{
    /// <summary>
    /// Cached once built. A MetadataJson change after the first read of Content is not reflected.
    /// </summary>
    private Lazy<EntitlementContent> _content;

    public Entitlement(string name, bool? isSet = null)
    {
        Name = name;
        IsSet = isSet;
    }

    public string Name { get; }
    public bool? IsSet { get; }
    public string MetadataJson { get; set; }

    private static EntitlementContent UnwrapContent(string value)
    {
        try
        {
            return JsonSerializer.Deserialize<EntitlementContent>(value, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }
        catch
        {
            // Malformed JSON yields null instead of an exception.
            return null;
        }
    }
    
    /// <summary>
    /// Kept out of System.Text.Json output.
    /// </summary>
    [JsonIgnore]
    public EntitlementContent Content
    {
        get {
            if (_content == null)
            {
                _content = new Lazy<EntitlementContent>(() =>
                {
                    if (MetadataJson is null) return null;
                    return UnwrapContent(MetadataJson);
                });
            }
            return _content.Value;
            }
        // Replaces any parsed value with a fixed one.
        set { _content = new Lazy<EntitlementContent>(() => value); }
    }
}
