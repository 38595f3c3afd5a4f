namespace UiPath.StudioCommon.ActivitiesMetadata;

/// <summary>
/// Represents information about a UiPath workflow.
/// </summary>
[Serializable]
public class WorkflowInformation
{
    /// <summary>
    /// Gets or sets the display name as defined with Attribute.DisplayName.
    /// </summary>
    public string DisplayName { get; set; }

    /// <summary>
    /// Gets or sets the tooltip displayed in the Toolbox, as defined with a DisplayMetadata.
    /// </summary>
    public string Tooltip { get; set; }

    /// <summary>
    /// Gets or sets a link to the activity documentation.
    /// </summary>
    public string HelpLink { get; set; }

    /// <summary>
    /// Gets or sets WorkflowName.Color, used in StudioX.
    /// </summary>
    public string Color { get; set; }

    /// <summary>
    /// Gets or sets ActivityName.ActivityInformation.Icon.FileName, used in StudioX.
    /// </summary>
    public string OriginalIconFileName { get; set; }

    /// <summary>
    /// Gets or sets a list of arguments for this activity.
    /// </summary>
    public List<ArgumentInformation> Arguments { get; set; }
}
