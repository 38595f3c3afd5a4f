/*
 * Registers custom Actipro theme catalogs and exposes matching Theme descriptors that other code
 * can offer for selection. Each light and dark variant is built on one of Actipro's built-in Metro
 * themes, named through ThemeName.ToString(), and overrides it with its own hex accent colour. The
 * catalog names registered in RegisterCustomThemes are the same strings passed as the first
 * argument of the Theme fields, which is what ties each descriptor to its catalog.
 * RegisterCustomThemes therefore has to run before any of these custom names is applied.
 */
using ActiproSoftware.Windows.Themes;
using UiPath.Studio.Contracts;
using static UiPath.Studio.Shared.LocalizationResources.strings;

namespace UiPath.Studio.Shared.Themes
{
    public static class ThemeDefinitions
    {
        /// <summary>
        /// Each call gives a new catalog name, a base Metro theme and an accent colour. The light
        /// catalogs also pass a second hex colour and customHighLightTextColor: true, while the
        /// dark catalogs pass null for that colour, followed by two positional flags.
        /// </summary>
        public static void RegisterCustomThemes()
        {
            // Registering themes for qa purposes: these themes might be removed later
            ThemeManager.RegisterThemeCatalog(new CustomThemeCatalog("MetroLightQA", ThemeName.MetroLight.ToString(), "#963694", "#ABABAB", customHighLightTextColor: true));
            ThemeManager.RegisterThemeCatalog(new CustomThemeCatalog("MetroDarkQA", ThemeName.MetroDark.ToString(), "#E398E7", null, false, true));
            
            ThemeManager.RegisterThemeCatalog(new CustomThemeCatalog("MetroLightStudioX", ThemeName.MetroLight.ToString(), "#00819D", "#ABABAB", customHighLightTextColor: true));
            ThemeManager.RegisterThemeCatalog(new CustomThemeCatalog("MetroDarkStudioX", ThemeName.MetroDark.ToString(), "#006880", null, false, true));

            ThemeManager.RegisterThemeCatalog(new CustomThemeCatalog("MetroLightStudio", ThemeName.MetroLight.ToString(), "#1976D2", "#ABABAB", customHighLightTextColor: true));
            ThemeManager.RegisterThemeCatalog(new CustomThemeCatalog("MetroDarkStudio", ThemeName.MetroDark.ToString(), "#1765A4", null, false, true));
        }

        /// <summary>
        /// Each descriptor's arguments are, in order: the theme name, its base theme, the accent
        /// hex, a localized display name from the strings resource, the theme type, and the
        /// isDefault flag.
        /// </summary>
        public static readonly Theme MetroLightQA = new Theme(
            "MetroLightQA",
            ThemeName.MetroLight.ToString(),
            "#963694",
            Themes_MetroLightPurple_DisplayName,
            ThemeTypes.Light,
            isDefault: true);

        public static readonly Theme MetroDarkQA = new Theme(
            "MetroDarkQA",
            ThemeName.MetroDark.ToString(),
            "#E398E7",
            Themes_MetroDark_DisplayName,
            ThemeTypes.Dark,
            isDefault: true);
        
        public static readonly Theme MetroLightStudioX = new Theme(
            "MetroLightStudioX",
            ThemeName.MetroLight.ToString(),
            "#00819D",
            Themes_MetroLightCyan_DisplayName,
            ThemeTypes.Light,
            isDefault: true);

        public static readonly Theme MetroDarkStudioX = new Theme(
            "MetroDarkStudioX",
            ThemeName.MetroDark.ToString(),
            "#0096b8",
            Themes_MetroDark_DisplayName,
            ThemeTypes.Dark,
            isDefault: true);

        public static readonly Theme MetroLightStudio = new Theme(
            "MetroLightStudio",
            ThemeName.MetroLight.ToString(),
            "#1976D2",
            Themes_MetroLightBlue_DisplayName,
            ThemeTypes.Light,
            isDefault: true);

        public static readonly Theme MetroDarkStudio = new Theme(
            "MetroDarkStudio",
            ThemeName.MetroDark.ToString(),
            "#0791ED",
            Themes_MetroDark_DisplayName,
            ThemeTypes.Dark,
            isDefault: true);

        /// <summary>
        /// HighContrast differs from the others: its first argument is the built-in ThemeName
        /// string rather than a custom name, no catalog is registered for it above, and it is the
        /// only descriptor with isDefault false.
        /// </summary>
        public static readonly Theme HighContrast = new Theme(
            ThemeName.HighContrast.ToString(),
            "HighContrast",
            "#FF0674BF",
            Themes_HighContrast_DisplayName,
            ThemeTypes.HighContrast,
            isDefault: false);
        /// <summary>
        /// nameof yields the text "IconPrimary", so this constant follows a rename of the resource
        /// key at compile time.
        /// </summary>
        public const string PrimaryColorBrushName = nameof(ThemingResourceKeys.IconPrimary);
    }
}
