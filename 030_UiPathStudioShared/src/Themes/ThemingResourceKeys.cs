/*
 * Keys of the theme brushes that Resources/LightBrushes.xaml and DarkBrushes.xaml define.
 */
namespace UiPath.Studio.Shared.Themes
{
    public static class ThemingResourceKeys
    {
        public const string IconPrimary = nameof(IconPrimary);
    }
}
