/*
 * Declares migration of settings into a target profile and of recent documents, each taking a set
 * of selectable profiles.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Studio.Contracts.Settings
{
    public interface IProfileSettingsMigrationService
    {
        void MigrateSettings(IProfile targetProfile, IEnumerable<IProfile> selectableProfiles);

        void MigrateRecentDocuments(IEnumerable<IProfile> selectableProfiles);
    }
}
