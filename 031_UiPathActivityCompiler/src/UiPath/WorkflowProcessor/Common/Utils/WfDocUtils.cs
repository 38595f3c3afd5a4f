namespace UiPath.WorkflowProcessor.Common.Utils;

/// <summary>
/// Paths of workflow documents within their project.
/// </summary>
public static class WfDocUtils
{
    /// <summary>The path relative to the project folder, for example "Flows\Main.xaml".</summary>
    public static string GetRelativePath(string rootPath, string path) => Path.GetRelativePath(rootPath, path);
}
