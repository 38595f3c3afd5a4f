/*
 * Holds fixed names used during compilation: the mapper key, a mapper value built from that key,
 * and the name of the project location constant.
 */
namespace UiPath.ActivityCompiler.Utils;

internal static class CompilerConstants
{
    public static readonly string MapperKey = "MapFilePathToActivity";
    public static readonly string MapperValue = $"UiPath.{MapperKey}_93063903935340c8aab522ec692cb083";
    public static readonly string ProjectPathFullName = "UiPath.Constants.Project.Location";
}
