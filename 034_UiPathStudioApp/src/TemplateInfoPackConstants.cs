/*
 * Template package paths; for example, formatting with 1 and "a" gives contentFiles\any\any\pt1\a.
 */
namespace UiPath.Studio.App;

public static class TemplateInfoPackConstants
{
    public const string PackageContentFolder = "contentFiles\\any\\any";

    public const string ProjectTemplatePrefix = "pt";

    public const string PackageContentFolderFormat = PackageContentFolder + "\\pt{0}\\{1}";
}
