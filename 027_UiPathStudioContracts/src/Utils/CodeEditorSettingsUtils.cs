/*
 * Tracks font names treated as locally installed, seeded with the default editor font.
 */
using System.Collections.Generic;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Contracts.Utils
{
    public class CodeEditorSettingsUtils
    {
        private static readonly HashSet<string> _localFonts = new() { DefaultFont };

        public static bool IsFontInstalledLocally(string fontName) => _localFonts.Contains(fontName);

        /// <summary>
        /// Exposes the mutable set itself, so adding names changes IsFontInstalledLocally, which
        /// compares case-sensitively.
        /// </summary>
        public static HashSet<string> LocalFonts => _localFonts;

        public static string DefaultFont => "Cascadia Mono";
    }
}
