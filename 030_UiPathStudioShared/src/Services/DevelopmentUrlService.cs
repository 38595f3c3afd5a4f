/*
 * Supplies the studio and activities help-link formats that UrlServiceBase fills with culture and
 * version.
 */
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.Services
{
    public class DevelopmentUrlService : UrlServiceBase
    {
        public DevelopmentUrlService(IAppLauncherService appLauncherService)
            : base(appLauncherService)
        {
        }

        public override string StudioHelpUrlFormat => "https://docs.vendor.example/studio/lang-{0}/v20{1}";

        /// <summary>
        /// Only {0}, the culture name, is filled here; activity names are appended after a slash.
        /// </summary>
        protected override string WorkflowActivitiesHelpUrlFormat => "https://docs.vendor.example/activities/lang-{0}/docs";

    }
}
