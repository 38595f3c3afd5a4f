/*
 * Constants for settings files: a pipe character separates list items, and json is the file
 * extension.
 */
namespace UiPath.Project.ProjectSettings
{
    public static class SettingsConstants
    {
        public const char ItemsSeparator = '|';
        public const string FileExtension = "json";
    }
}
