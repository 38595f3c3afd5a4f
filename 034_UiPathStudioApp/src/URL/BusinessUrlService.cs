/*
 * Business variant of the URL service: it supplies help URL formats that point at a different
 * documentation section from DevelopmentUrlService, and its activities format adds a section
 * anchor.
 */
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.App.URL
{
    public sealed class BusinessUrlService : UrlServiceBase
    {
        public BusinessUrlService(IAppLauncherService appLauncherService) : base(appLauncherService)
        {
        }

        public override string StudioHelpUrlFormat => "https://docs.uipath.com/{0}/studiox/standalone/{1}/user-guide/introduction";
        protected override string WorkflowActivitiesHelpUrlFormat => "https://docs.uipath.com/activities/lang-{0}/docs/{1}#section-studiox-nosidebar";
    }
}
