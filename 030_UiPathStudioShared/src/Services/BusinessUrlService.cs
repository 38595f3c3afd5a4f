/*
 * Supplies the two help-page formats that UrlServiceBase leaves abstract, using the studiox
 * documentation paths. The base fills {0} with the culture name and {1} with the major version
 * after "v20".
 */
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.Services
{
    public class BusinessUrlService : UrlServiceBase
    {
        public BusinessUrlService(IAppLauncherService appLauncherService)
            : base(appLauncherService)
        {
        }

        public override string StudioHelpUrlFormat => "https://docs.vendor.example/studiox/lang-{0}/v20{1}";

        protected override string WorkflowActivitiesHelpUrlFormat => "https://docs.vendor.example/activities/studiox/lang-{0}/docs";

    }
}
