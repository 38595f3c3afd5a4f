namespace UiPath.WorkflowProcessor.Common.Utils;

/// <summary>
/// Names of the assemblies split compilation writes: one per workflow, named after the library and
/// the workflow's path in the project, so that the compiler (031) and the compilation cache (018)
/// find the same file.
/// </summary>
public static class AssemblyNamingUtils
{
    /// <summary>For example "MyLib_Flows_Main" for library "MyLib" and "Flows\Main.xaml".</summary>
    public static string GetActivityAssemblyShortName(string libraryName, string relativePath) =>
        $"{libraryName}_{ToNamePart(relativePath)}";

    public static string GetExpressionsAssemblyShortName(string libraryName, string relativePath) =>
        $"{GetActivityAssemblyShortName(libraryName, relativePath)}_Expressions";

    private static string ToNamePart(string relativePath)
    {
        var withoutExtension = Path.ChangeExtension(relativePath ?? string.Empty, null);
        return new string(withoutExtension.Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray()).Trim('_');
    }
}
