/*
 * Answers per-flag queries on experimental status, feature and setting enablement and visibility,
 * and lets a setting be switched on or off by flag.
 */
namespace UiPath.Studio.Contracts
{
    public interface IExperimentalFeaturesService
    {
        bool AreExperimentalSettingsEditable { get; }

        bool IsExperimental(string flag);

        bool IsFeatureEnabled(string flag);

        bool IsSettingEnabled(string flag);

        bool IsVisible(string flag);

        void SetIsSettingEnabled(string flag, bool value);
    }
}
