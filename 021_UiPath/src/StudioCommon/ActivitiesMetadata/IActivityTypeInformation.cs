#nullable enable

namespace UiPath.StudioCommon.ActivitiesMetadata;

/// <summary>
/// Contains the non-breaking changes interface for ActivityTypeInformation.
/// </summary>
public interface IActivityTypeInformation
{
    /// <summary>
    /// Gets the descriptive tooltip.
    /// </summary>
    string? Tooltip { get; }

    /// <summary>
    /// Gets the link to the documentation page.
    /// </summary>
    string? HelpLink { get; }
}
