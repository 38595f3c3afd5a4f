namespace UiPath.Studio.Workflow.Shared.Project.ProjectTypes;

public static class ObjectBrowserPackConstants
{
    /// <summary>
    /// The folder in the nupkg file where the source is packed
    /// </summary>
    public const string PackageContentFolder = "contentFiles\\any\\any";

    /// <summary>
    /// The folder in the nupkg file where the source is packed
    /// </summary>
    public const string ProjectObjectsSourceFolder = ".objects";
}
