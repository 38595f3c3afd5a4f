// Stand-in for the control suite's theme support (ActiproSoftware.Windows.Themes): the registered
// theme catalogs and the current theme, applied as a merged dictionary of the application resources.
using System.Windows;

namespace ActiproSoftware.Windows.Themes
{
    public enum ThemeName
    {
        HighContrast,
        MetroLight,
        MetroDark,
    }

    /// <summary>Resources of one named theme.</summary>
    public class ThemeCatalog
    {
        public ThemeCatalog(string themeName) => ThemeName = themeName;

        public string ThemeName { get; }

        public ResourceDictionary Resources { get; } = new ResourceDictionary();
    }

    public static class ThemeManager
    {
        private static readonly Dictionary<string, ThemeCatalog> Catalogs = new();
        private static string _currentTheme;

        /// <summary>
        /// In this stub the flag is only stored and changes no styles, unlike the suite, where
        /// setting it true also applies the current theme to the native WPF controls.
        /// </summary>
        public static bool AreNativeThemesEnabled { get; set; }

        public static void RegisterThemeCatalog(ThemeCatalog catalog) => Catalogs[catalog.ThemeName] = catalog;

        public static string CurrentTheme
        {
            get => _currentTheme;
            set
            {
                var resources = Application.Current?.Resources;
                if (resources != null)
                {
                    if (_currentTheme != null && Catalogs.TryGetValue(_currentTheme, out var previous))
                    {
                        resources.MergedDictionaries.Remove(previous.Resources);
                    }
                    if (value != null && Catalogs.TryGetValue(value, out var next))
                    {
                        resources.MergedDictionaries.Add(next.Resources);
                    }
                }
                _currentTheme = value;
            }
        }
    }

    public static class AssetResourceKeys
    {
        public static readonly ComponentResourceKey WindowForegroundNormalBrushKey = new(typeof(AssetResourceKeys), nameof(WindowForegroundNormalBrushKey));

        public static readonly ComponentResourceKey WindowBackgroundNormalBrushKey = new(typeof(AssetResourceKeys), nameof(WindowBackgroundNormalBrushKey));
    }
}
