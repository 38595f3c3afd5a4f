namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// This is a collection of constants that represent names of assembly providers.
/// </summary>
public static class CustomTypeProviderNames
{
    /// <summary>
    /// TDT.
    /// </summary>
    public const string TypedDataTable = "TypedDataTable";

    /// <summary>
    /// Publicly known as Case Management.
    /// </summary>
    public const string CustomEntities = "CustomEntities";

    /// <summary>
    /// Data Fabric.
    /// </summary>
    public const string DataService = "DataService";

    /// <summary>
    /// Apps.
    /// </summary>
    public const string Apps = "Apps";
}
