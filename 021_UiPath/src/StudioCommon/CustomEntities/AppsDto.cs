namespace UiPath.StudioCommon.CustomEntities;

using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Data-transfer object for App.
/// </summary>
[ExcludeFromCodeCoverage]
public record AppsDto
{
    /// <summary>
    /// Gets or inits RawModelJson.
    /// </summary>
    public string RawModelJson { get; init; }
}
