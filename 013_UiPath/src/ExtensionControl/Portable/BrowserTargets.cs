/*
 * Maps short browser target keys to application display names and to extension type names, for
 * lookup by target string.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.ExtensionControl.Portable
{
    using System.Collections.Generic;

    /// <summary>
    /// Top level constants for various bits of legacy browser driver-communication code.
    /// </summary>
    internal static class BrowserTargets
    {
        public const string Chrome = "chrome";
        public const string Edge = "edge";
        public const string Safari = "safari";

        public const string ChromeAppName = "Google Chrome";
        public const string EdgeAppName = "Microsoft Edge";
        public const string SafariAppName = "Safari";

        /// <summary>
        /// Case-insensitive, so both "Chrome" and "chrome" find "Google Chrome"; exposed through a
        /// read-only interface.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> AppNamesByTarget =
            new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
            {
                [Chrome] = ChromeAppName,
                [Edge] = EdgeAppName,
                [Safari] = SafariAppName
            };

        /// <summary>
        /// Uses the default case-sensitive comparer, so only the exact lowercase keys match, and
        /// the field's type allows changes.
        /// </summary>
        public static readonly Dictionary<string, string> ExtensionTypeNamesByTarget =
            new Dictionary<string, string>()
            {
                [Chrome] = "Chrome",
                [Edge] = "Edge",
                [Safari] = "Safari"
            };
    }
}
