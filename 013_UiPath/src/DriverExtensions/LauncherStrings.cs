/*
 * Supplies the localized texts for the launcher's prompts and outcome messages by formatting named
 * entries from one shared embedded-resource loader for a given culture. Each public method passes
 * a fixed resource name and, where the text mentions a browser, the browser name as the only
 * format argument. The culture comes from the launcher and falls back to invariant when its
 * language is unknown.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using UiPath.ExtensionControl.Portable;

namespace UiPath.DriverExtensions
{
    /// <summary>
    /// Localized text for the dialogs the launcher itself produces: the close browser prompt,
    /// the force close prompt when the browser wouldn't go away, and the outcome of the command.
    /// Loaded from the embedded LauncherStrings resources through the UiPath.ExtensionControl.Portable
    /// string loader.
    /// </summary>
    internal static class LauncherStrings
    {
        /// <summary>
        /// Created once when the class is first used. The base name has to match the manifest name
        /// of the embedded resources in this assembly, and an exception here would surface as a
        /// TypeInitializationException on first use.
        /// </summary>
        private static readonly EmbeddedResourceStrings _strings =
            new EmbeddedResourceStrings(typeof(LauncherStrings).GetTypeInfo().Assembly, "UiPath.DriverExtensions.Resources.LauncherStrings");

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string CloseBrowserPrompt(CultureInfo culture, string browserName)
        {
            // The resource name equals the method name, as in every wrapper below. Used for the
            // first prompt, asking the user to close the browser themselves.
            return Format(culture, "CloseBrowserPrompt", browserName);
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string ForceCloseBrowserPrompt(CultureInfo culture, string browserName)
        {
            // Used only after the user agreed to the first prompt and the browser was still
            // running and may be force-closed.
            return Format(culture, "ForceCloseBrowserPrompt", browserName);
        }

        /// <summary>The browser name used in prompts about all the installed browsers at once (a global cleanup)</summary>
        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string FallbackBrowserName(CultureInfo culture)
        {
            // BuildOutcomeMessage uses this only when neither a blocking browser nor a browser
            // named in the command is known.
            return Format(culture, "FallbackBrowserName");
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string Outcome_OperationSucceeded(CultureInfo culture)
        {
            // Chosen for any exit code without its own message for which IsSuccess is true.
            return Format(culture, "Outcome_OperationSucceeded");
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string Outcome_OperationFailed(CultureInfo culture)
        {
            // Chosen for any exit code without its own message for which IsSuccess is false.
            return Format(culture, "Outcome_OperationFailed");
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string Outcome_AdministratorRequired(CultureInfo culture)
        {
            // Chosen for RetCode.AdministratorRequired and mentions no browser.
            return Format(culture, "Outcome_AdministratorRequired");
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string Outcome_FullDiskAccessRequired(CultureInfo culture)
        {
            // Chosen for RetCode.AccessDenied and mentions no browser.
            return Format(culture, "Outcome_FullDiskAccessRequired");
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string Outcome_RestartBrowserToFinish(CultureInfo culture, string browserName)
        {
            // Chosen for RetCode.SuccessWithRestart.
            return Format(culture, "Outcome_RestartBrowserToFinish", browserName);
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string Outcome_CloseBrowserAndRetry(CultureInfo culture, string browserName)
        {
            // Chosen for RetCode.ShutdownNeeded, including when closing a browser failed before
            // the command ran.
            return Format(culture, "Outcome_CloseBrowserAndRetry", browserName);
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string Outcome_BrowserNotInstalled(CultureInfo culture, string browserName)
        {
            // Chosen for RetCode.TargetNotInstalled.
            return Format(culture, "Outcome_BrowserNotInstalled", browserName);
        }

        [SuppressMessage("csharpsquid", "S103", Justification = "See the locale templates: readable messages, with '' for the |, ' and {} that C# wants quoted")]
        public static string Outcome_ExtensionDisabledInSomeProfiles(CultureInfo culture, string browserName)
        {
            // Chosen for RetCode.NotInstalledInSomeProfiles.
            return Format(culture, "Outcome_ExtensionDisabledInSomeProfiles", browserName);
        }

        private static string Format(CultureInfo culture, string name, params object[] args)
        {
            // Every wrapper goes through here, so the culture, name and arguments reach the loader
            // unchanged.
            return _strings.Format(culture, name, args);
        }
    }
}
