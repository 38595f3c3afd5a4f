/*
 * Exposes embedded template resources as strings by decoding the TypeResources byte arrays as
 * UTF-8. Each property read decodes again and returns a new string.
 */
using System.Text;
using UiPath.StudioWeb.StudioCommon.Properties;

namespace UiPath.StudioCommon.CustomEntities;

public static class Templates
{
    public static string TypedDataRow => Encoding.UTF8.GetString(TypeResources.TypedDataRow);

    public static string TypedDataTable => Encoding.UTF8.GetString(TypeResources.TypedDataTable);

    public static string TypedDataTableAndRowWithExtensions
        => Encoding.UTF8.GetString(TypeResources.TypedDataTableAndRowWithExtensions);

    public static string TypedDataTableAndRowWithExtensionsV3
        => Encoding.UTF8.GetString(TypeResources.TypedDataTableAndRowWithExtensionsV3);

    public static string TypedDataTableAndRowWithExtensionsV3_WithBundle
        => Encoding.UTF8.GetString(TypeResources.TypedDataTableAndRowWithExtensionsV3_withBundle);
}
