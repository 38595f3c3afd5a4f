/*
 * Lightweight reference to a template by id, display priority and selectability. An optional
 * location filter is left out of JSON. ToReference builds one from an ITemplate and returns null
 * for a null template.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
namespace UiPath.Studio.Contracts;

public sealed class TemplateReference : IEquatable<TemplateReference>
{
    [SuppressMessage("Minor Code Smell", "S2292:Trivial properties should be auto-implemented", Justification = "<Pending>")]
    public string TemplateId { get; set; }

    public TemplateDisplayPriority DisplayPriority { get; set; }
    public bool IsUserSelectable { get; set; }

    [JsonIgnore]
    public Func<string, bool> LocationFilter { get; set; }

    public bool Equals(TemplateReference other)
    {
        // Only id and priority are compared, so references that differ in selectability or filter
        // are equal. A null other is always unequal because its priority becomes null.
        return other?.TemplateId == TemplateId && other?.DisplayPriority == DisplayPriority;
    }

    /// <summary>
    /// A null location can always be created; otherwise the filter decides, and with no filter
    /// every location passes.
    /// </summary>
    public bool CanCreate(string location) => location == null || (LocationFilter?.Invoke(location) ?? true);
}

public static class TemplateExtensionMethods
{
    public static TemplateReference ToReference(this ITemplate template, Func<string, bool> locationFilter = null)
    {
        if (template is null)
        {
            return null;
        }

        return new TemplateReference { DisplayPriority = template.DisplayPriority, TemplateId = template.UniqueId, IsUserSelectable = template.IsUserSelectable, LocationFilter = locationFilter};
    }
}
