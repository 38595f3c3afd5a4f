/*
 * Sets up activities for a metadata context asynchronously; the obsolete void method registers
 * APIs for a profile key and project profile.
 */
using System;
using System.Threading.Tasks;

using UiPath.Project.ProjectData;
using UiPath.Studio.Workflow.ActivitiesMetadata;

namespace UiPath.Studio.Plugin.Workflow.Project.Services
{
    public interface IMetadataApiRegistrationService
    {
        Task SetupActivitiesAsync(ActivitiesMetadataContext context);

        [Obsolete]
        void RegisterApisAsync(string profileKey, ProjectProfile projectProfile);
    }
}
