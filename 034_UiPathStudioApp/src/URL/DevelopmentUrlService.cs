/*
 * Development variant of the URL service: it supplies the studio help format and a plain activity
 * page format without an anchor, while UrlServiceBase does all formatting and launching.
 */
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.App.URL
{
    public sealed class DevelopmentUrlService : UrlServiceBase
    {
        public DevelopmentUrlService(IAppLauncherService appLauncherService) : base(appLauncherService)
        {
        }

        public override string StudioHelpUrlFormat => "https://docs.uipath.com/{0}/studio/standalone/{1}/user-guide/introduction";
        protected override string WorkflowActivitiesHelpUrlFormat => "https://docs.uipath.com/activities/lang-{0}/docs/{1}";
    }
}
