/*
 * Mutable template for creating a new document: file name and extension, display and grouping
 * data, icons, destination and the feature it belongs to. CopyFrom assigns every property from
 * another instance, and Clone builds a fresh instance through it, so any new property must be
 * added to CopyFrom or clones keep its default. Equals and GetHashCode depend on UniqueId alone.
 * TryHandlePrompter hands the template to a matching prompter. Outside the class, Result can only
 * be changed through SetResult.
 */
using System.Diagnostics.CodeAnalysis;
using UiPath.Studio.Contracts.Features;

namespace UiPath.Studio.Contracts;

public class GenericDocumentTemplate : IGenericDocumentTemplate
{
    /// <summary>
    /// Gets or sets the default 'Filename' value when adding the new item
    /// </summary>
    public string DefaultFileName { get; set; }

    public string Extension { get; set; }
    public bool RequiresProjectWriteAccess { get; set; }
    public TemplateDisplayPriority DisplayPriority { get; set; }
    public string UniqueId { get; set; }
    public bool IsValid { get; set; }
    public string Destination { get; set; }
    public string IconKey { get; set; }
    public string IconXaml { get; set; }
    public string TemplateDescription { get; set; }
    public string TemplateName { get; set; }
    public string NewTemplateTitle { get; set; }
    public string TemplateLabel { get; set; }
    public string FactoryId { get; set; }
    public bool Result { get; private set; }
    public string Location { get; set; }
    public string GroupName { get; set; }
    public FeatureId Feature { get; set; }

    /// <summary>
    /// A null other throws NullReferenceException on the first read. Values are assigned directly,
    /// not deep-copied.
    /// </summary>
    public void CopyFrom(GenericDocumentTemplate other)
    {
        Extension = other.Extension;
        DefaultFileName = other.DefaultFileName;
        RequiresProjectWriteAccess = other.RequiresProjectWriteAccess;
        DisplayPriority = other.DisplayPriority;
        UniqueId = other.UniqueId;
        IsValid = other.IsValid;
        IsUserSelectable = other.IsUserSelectable;
        Destination = other.Destination;
        IconKey = other.IconKey;
        IconXaml = other.IconXaml;
        TemplateDescription = other.TemplateDescription;
        TemplateName = other.TemplateName;
        NewTemplateTitle = other.NewTemplateTitle;
        TemplateLabel = other.TemplateLabel;
        FactoryId = other.FactoryId;
        Result = other.Result;
        Location = other.Location;
        GroupName = other.GroupName;
        DisplayOrder = other.DisplayOrder;
        Feature = other.Feature;
    }

    public void SetResult(bool result)
    {
        Result = result;
    }

    /// <summary>
    /// Always produces a plain GenericDocumentTemplate, even when called on a derived instance, and
    /// returns it typed as object.
    /// </summary>
    public object Clone()
    {
        var clone = new GenericDocumentTemplate();
        clone.CopyFrom(this);
        return clone;
    }

    public override bool Equals(object obj)
    {
        // Templates with the same UniqueId are equal whatever their other fields hold, and two
        // with a null UniqueId are equal too, which matches the hash of 0 below.
        return obj is GenericDocumentTemplate other && UniqueId == other.UniqueId;
    }

    public override int GetHashCode()
    {
        return UniqueId?.GetHashCode() ?? 0;
    }

    public bool TryHandlePrompter(IPrompter prompt)
    {
        // Returns false without prompting when the prompter is not an
        // IGenericDocumentTemplatePrompt; otherwise returns whatever that prompt's Prompt returns
        // for this template.
        return prompt is IGenericDocumentTemplatePrompt template && template.Prompt(this);
    }

    public bool IsUserSelectable { get; set; } = true;
    public int DisplayOrder { get; set; } = int.MaxValue;
}
