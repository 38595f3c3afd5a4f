/*
 * Builds pack URIs to resource dictionaries compiled into this assembly: icons for the light and
 * dark themes, generic resources, and dark and light brushes. Each URI embeds the full name of the
 * assembly that holds ResourcePaths. The values are computed once, when the type is initialised.
 */
namespace UiPath.Studio.Shared.Resources
{
    public static class ResourcePaths
    {
        public static readonly string LightIconsUri =
            $"pack://application:,,,/{typeof(ResourcePaths).Assembly.FullName};component/Resources/Icons.xaml";

        public static readonly string DarkIconsUri =
            $"pack://application:,,,/{typeof(ResourcePaths).Assembly.FullName};component/Resources/DarkIcons.xaml";

        public static readonly string GenericResourcesUri =
            $"pack://application:,,,/{typeof(ResourcePaths).Assembly.FullName};component/Resources/Generic.xaml";

        public static readonly string DarkThemeResourcesUri =
            $"pack://application:,,,/{typeof(ResourcePaths).Assembly.FullName};component/Resources/DarkBrushes.xaml";

        public static readonly string LightThemeResourcesUri =
            $"pack://application:,,,/{typeof(ResourcePaths).Assembly.FullName};component/Resources/LightBrushes.xaml";
    }
}
