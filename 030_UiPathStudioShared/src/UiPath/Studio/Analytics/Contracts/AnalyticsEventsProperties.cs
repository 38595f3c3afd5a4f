/*
 * Keys for the property dictionaries attached to analytics events, grouped by name prefix:
 * actions, activity and property edits, activation, timings, dialogs, environment and exceptions.
 */
namespace UiPath.Studio.Analytics.Contracts
{
    public enum AnalyticsEventsProperties
    {
        /// <summary>
        /// Set by TrackActionAsync, which adds ActionArgs and ActionContext only when they are
        /// non-null.
        /// </summary>
        ActionName,
        ActionArgs,
        ActionContext,
        ActivityType,
        PropertyName,
        PropertyValue,
        ActivationLicenseRegistrationState,
        ActivationLicenseEdition,
        ActivationLicenseProvider,
        ActivationLicenseProduct,
        ActivationAppVersion,
        /// <summary>
        /// Dialog scopes send this as elapsed milliseconds in string form, together with
        /// DialogName.
        /// </summary>
        TimingDialogDuration,
        TimingTotalSessionTime,
        TimingApplicationStartupTime,
        DialogName,
        /// <summary>
        /// "OK" or "Cancel", present only when the dialog scope has a Result.
        /// </summary>
        DialogCloseMethod,
        EnvironmentAppVersion,
        EnvironmentCurrentCulture,
        EnvironmentAllScreenSizes,
        EnvironmentNoOfScreens,
        EnvironmentLargestScreenSize,
        EnvironmentOSVersion,
        EnvironmentCPUModel,
        EnvironmentCPUCores,
        EnvironmentTheme,
        EnvironmentTotalRAM,
        EnvironmentTimezone,
        EnvironmentLicenseEdition,
        EnvironmentLicenseRegistrationState,
        EnvironmentLicenseProduct,
        EnvironmentLicenseProvider,
        EnvironmentProfile,
        EnvironmentStartupCulture,
        EnvironmentShutdownCulture,
        ExceptionType,
        ExceptionTitle,
        ExceptionMethod,
        ExceptionID,
        ExceptionParent,
        ExceptionStack,
        ExceptionAppVersion
    }
}
