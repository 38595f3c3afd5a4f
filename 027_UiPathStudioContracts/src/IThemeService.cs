/*
 * Icons URI lookup, extended with listing themes, the current theme and its type, initialization,
 * and reading or setting the settings theme by name.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Contracts
{
    public interface IThemeResourceService
    {
        string GetIconsUri();
    }

    public interface IThemeService : IThemeResourceService
    {
        IEnumerable<Theme> GetAvailableThemes();
        Theme CurrentTheme { get; }
        void InitializeCurrentTheme();
        Theme GetSettingsTheme();
        void SetSettingsTheme(string themeName);
        ThemeTypes GetCurrentThemeType();
    }
}
