/*
 * Identifier string for the project templates plugin kind.
 */
namespace UiPath.Studio.App.Plugins
{
    public static class StudioPluginKind
    {
        public const string ProjectTemplates = "com.uipath.studio.projecttemplates";
    }
}
