/*
 * Places where a setting view model can be registered, across the design, locations, plugins,
 * experimental and telemetry tabs.
 */
namespace UiPath.Studio.Contracts
{
    public enum SettingsLocations
    {
        DesignTabSaveAndPublish,
        DesignTabExecution,
        DesignTabActivitiesDesignStyle,
        LocationsTab,
        GenericProjectSettings,
        PluginsTabTeam,
        PluginsTabTestAutomation,
        ExperimentalTab,
        GeneralTelemetry
    }
}
