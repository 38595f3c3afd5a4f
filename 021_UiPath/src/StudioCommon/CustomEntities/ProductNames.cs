namespace UiPath.StudioCommon.CustomEntities;

using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Provides constants for known product names.
/// </summary>
[ExcludeFromCodeCoverage]
public static class ProductNames
{
    /// <summary>
    /// UiPath StudioWeb.
    /// </summary>
    public const string StudioWeb = nameof(StudioWeb);

    /// <summary>
    /// UiPath StudioDesktop.
    /// </summary>
    public const string StudioDesktop = nameof(StudioDesktop);
}
