/*
 * Returns the version mode that the settings' current version reports, adding no logic of its own.
 */
using UiPath.Studio.Contracts.Publish;
using UiPath.Project;

namespace UiPath.Studio.Shared.Services
{
    public sealed class ProjectVersionService : IProjectVersionService
    {
        public ProjectVersionMode GetVersionMode(PublishSettings settings)
        {
           return settings.CurrentVersion.GetVersionMode();
        }
    }
}
