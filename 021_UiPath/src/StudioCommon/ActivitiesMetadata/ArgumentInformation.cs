namespace UiPath.StudioCommon.ActivitiesMetadata;

using System.Activities;
using Newtonsoft.Json;

/// <summary>
/// Represents a UiPath activity argument.
/// </summary>
[Serializable]
public sealed class ArgumentInformation
{
    /// <summary>
    /// The name of the argument property, as defined in the .cs file.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the display name as defined with Attribute.DisplayName.
    /// </summary>
    public string DisplayName { get; set; }

    /// <summary>
    /// Gets or sets the category displayed in inspector panel, as defined with Attribute.Category.
    /// </summary>
    public string Category { get; set; }

    /// <summary>
    /// Gets or sets the tooltip displayed in inspector panel, as defined with Attribute.Description.
    /// </summary>
    public string Tooltip { get; set; }

    /// <summary>
    /// Gets or sets the placeholder, as defined in the ViewModel, interpreted by StudioWeb in an attached property.
    /// </summary>
    public string Placeholder { get; set; }

    /// <summary>
    /// Gets or sets the control type ("widget"), as defined in the ViewModel, interpreted by StudioWeb in an attached property.
    /// </summary>
    public string Widget { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the argument is required as defined with Attribute.Required.
    /// </summary>
    public bool IsRequired { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the argument is the principal one, as defined with Attribute.Principal.
    /// </summary>
    public bool IsPrincipal { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the argument is a connection or a connection property...
    /// </summary>
    public ArgumentType ArgumentType { get; set; }

    /// <summary>
    /// Gets or sets the list of options for combos driven by enums in ViewModel. Not alimented with StudioWeb yet.
    /// </summary>
    public List<string> DataSourceItems { get; set; }

    /// <summary>
    /// Gets or sets the argument direction (In, Out, InOut), as defined by the ArgumentType in the .cs file.
    /// Not serialized to the json file as it is known by the reflection.
    /// </summary>
    [JsonIgnore]
    public ArgumentDirection Direction { get; set; }

    /// <summary>
    /// Gets or sets the native type of the argument (minus the ArgumentType generic type),
    /// as defined by the ArgumentType in the .cs file.
    /// Not serialized to the json file as it is known by the reflection.
    /// </summary>
    [JsonIgnore]
    public Type Type { get; set; }
}
