using UiPath.Shared;
using UiPath.Studio.Contracts.BaseClasses;

namespace UiPath.Project
{
    public enum ProjectVersionMode
    {
        /// <summary>
        /// This is the default build version used before the automatic versioning was introduced
        /// </summary>
        [LocalizedDescription(nameof(LocalizationResources.strings.ProjectVersion_Legacy), typeof(LocalizationResources.strings))]
        Legacy,
        [LocalizedDescription(nameof(LocalizationResources.strings.ProjectVersion_Semantic), typeof(LocalizationResources.strings))]
        Semantic,
        [LocalizedDescription(nameof(LocalizationResources.strings.ProjectVersion_SemanticWithTimestamp), typeof(LocalizationResources.strings))]
        SemanticWithTimestamp,
        /// <summary>
        /// The patch number goes up by one on each publish (test projects).
        /// </summary>
        AutoPatch
    }

    public enum ProjectVersionUpdateType
    {
        /// <summary>
        /// Updates the project version and sets prerelease to false.
        /// </summary>
        IncrementOnly,
        /// <summary>
        /// Forces prerelease version.
        /// </summary>
        ForcePrerelease,
        /// <summary>
        /// Forces release version and sets prerelease to false.
        /// </summary>
        ForceRelease
    }

    public enum ProjectConfiguration
    {
        Release,
        Debug,
        Design,
        Base,
        Local,
        Caching,
    }
}
