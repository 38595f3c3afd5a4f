/*
 * Builds help and video URLs from format strings, filling in the UI language and a year.minor
 * version taken from the entry assembly.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace UiPath.Studio.App.URL
{
    /// <summary>
    /// Fills the documentation url formats: {0} the documentation language, {1} the documentation version (20yy.mm).
    /// </summary>
    public static class UrlHelper
    {
        /// <summary>
        /// Read once. It falls back to this assembly when there is no entry assembly.
        /// </summary>
        private static readonly Version AppVersion = (Assembly.GetEntryAssembly() ?? typeof(UrlHelper).Assembly).GetName().Version;

        public static string DocumentationCultureName
        {
            get
            {
                var name = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                // The invariant culture's two-letter name is "iv", and it is mapped to "en".
                return name == CultureInfo.InvariantCulture.TwoLetterISOLanguageName ? "en" : name;
            }
        }

        public static string GetDocumentationVersion(Version appVersion)
        {
            // A two-digit major is treated as a year, so 23.10 gives "2023.10". Majors of 100 or
            // more are kept, so 2024.4 gives "2024.4". The minor is not padded.
            var year = appVersion.Major < 100 ? 2000 + appVersion.Major : appVersion.Major;
            return $"{year}.{appVersion.Minor}";
        }

        public static string GetHelpUrl(string urlFormat)
        {
            return string.Format(urlFormat, DocumentationCultureName, GetDocumentationVersion(AppVersion));
        }

        public static string GetIntroVideoUrl(string baseUrl)
        {
            // Only {0} is filled here. A format that also uses {1} would throw a FormatException.
            return string.Format(baseUrl, DocumentationCultureName);
        }
    }
}
