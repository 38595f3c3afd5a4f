namespace UiPath.StudioWeb.StudioCommon.EntryPoints;

using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Enumeration of possible kinds of UiPath resources.
/// </summary>
internal enum UiPathResourceKind
{
    /// <summary>
    /// Job attachment.
    /// </summary>
    JobAttachment,
}

/// <summary>
/// Contains constants for UiPath resource kind..
/// </summary>
public static class UiPathResourceKindConstants
{
    /// <summary>
    /// Recurrent name constants.
    /// </summary>
    [SuppressMessage("Maintainability", "S109: Magic for readability.", Justification = "Constant.")]
    public const string Name = $"x-uipath-resource-kind";
}
