/*
 * Holds format strings for specific documentation pages, meant for
 * UrlServiceBase.OpenDocumentation. That method fills {0} with the culture name, such as en_US,
 * and {1} with the running file version's major part. Each property returns the same literal on
 * every call.
 */
namespace UiPath.Studio.Shared.Services
{
    public static class UrlDefinitions
    {
        public static string PackageExplorerHelpUrlFormat => "https://docs.vendor.example/studio/lang-{0}/v20{1}/docs/managing-activities-packages";
        public static string ServiceEditorHelpUrlFormat => "https://docs.vendor.example/studio/lang-{0}/v20{1}/docs/loading-web-services-in-libraries";
        public static string WorkflowPublishHelpUrlFormat => "https://docs.vendor.example/studio/lang-{0}/v20{1}/docs/about-publishing-automation-projects";
        public static string BreakpointSettingsHelpUrlFormat => "https://docs.vendor.example/studio/lang-{0}/v20{1}/docs/the-breakpoints-panel";
        public static string SendFeedbackHelpUrlFormat => "https://docs.vendor.example/studio/lang-{0}/v20{1}/docs/the-user-interface";
    }
}
