/*
 * Looks up a Style by key in the locator for ResourceUri and, when that finds nothing, in a second
 * locator built without a URI.
 */
using System.Windows;

namespace UiPath.Studio.Shared.Converters
{
    public class LogStyleConverter : ResourceConverterBase<Style>
    {
        private ResourceLocator _applicationCurrentLocator;

        protected override void OnResourceUriChanged(System.Uri uri)
        {
            // This runs before the base replaces its own locator, so a fallback exists whenever
            // ResourceUri has been set.
            _applicationCurrentLocator = new ResourceLocator();

            base.OnResourceUriChanged(uri);
        }

        protected override Style GetResource(string searchString)
        {
            return base.GetResource(searchString) ?? _applicationCurrentLocator?.GetFromKey<Style>(searchString);
        }
    }
}
