/*
 * Parses a version string by cutting off any pre-release or build suffix, then handing the
 * remainder to Version.TryParse.
 */
using System;

namespace UiPath.ActivityCompiler.Utils
{
    internal static class VersionUtils
    {
        public static bool TryParse(
            this string versionString,
            out Version version)
        {
            // The first '-' or '+' ends the numeric part: "1.2.3-beta+7" cuts at index 5, leaving
            // "1.2.3".
            int separatorIndex = versionString?.IndexOfAny(new[] { '-', '+' }) ?? -1;
            var partToParse = separatorIndex == -1
                ? versionString
                : versionString.Substring(0, separatorIndex);
            return Version.TryParse(partToParse, out version);
        }
    }
}
