/*
 * Describes a UI theme by key, name, colors, type and visibility, with an optional delegate for a
 * display name.
 */
using System;
using Newtonsoft.Json;

namespace UiPath.Studio.Contracts
{
    public sealed class Theme
    {
        public Theme(string themeKey, string themeName, string iconColor, string mainColor, Func<string> themeDisplayName = null, ThemeTypes themeType = ThemeTypes.Light, bool isVisible = true)
        {
            ThemeKey = themeKey;
            ThemeName = themeName;
            ThemeDisplayName = themeDisplayName;
            ThemeType = themeType;
            IsVisible = isVisible;
            IconColor = iconColor;
            MainColor = mainColor;
        }

        public string MainColor { get; set; }

        public string IconColor { get; set; }

        public string ThemeKey { get; set; }

        public string ThemeName { get; set; }

        /// <summary>
        /// Json.NET skips this delegate, so a theme without it shows ThemeName through ToString.
        /// </summary>
        [JsonIgnore]
        public Func<string> ThemeDisplayName { get; set; }

        public ThemeTypes ThemeType { get; set; }

        public bool IsVisible { get; set; }

        public override string ToString()
        {
            // Uses the delegate's result when the delegate exists and returns non-null, otherwise
            // ThemeName.
            return ThemeDisplayName?.Invoke() ?? ThemeName;
        }

        public bool IsDarkTheme()
        {
            // Only ThemeTypes.Dark counts as dark.
            return ThemeType == ThemeTypes.Dark;
        }
    }
}
