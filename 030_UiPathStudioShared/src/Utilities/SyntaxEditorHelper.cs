/*
 * Refreshes the syntax editor's ambient highlighting styles and image set after a theme change.
 * The styles are rebuilt from the defaults each time, and dark styles are imported on top only
 * when dark is active. Switching back to light therefore needs no separate light file.
 */
using System.Linq;
using System.Reflection;
using ActiproSoftware.Text;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;
using UiPath.Studio.Shared.Resources;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Text.Languages.DotNet.Implementation;

namespace UiPath.Studio.Shared.Utilities
{
    public static class SyntaxEditorHelper
    {
        /// <summary>
        /// Manifest resource names are qualified by namespace, so the embedded file is looked up
        /// under the namespace of ResourcePaths in this assembly.
        /// </summary>
        public static readonly string SyntaxEditorDarkThemePath = $"{typeof(ResourcePaths).Namespace}.SyntaxEditorDark.vssettings";

        public static void UpdateHighlightingStyleRegistryForThemeChange(bool isDarkThemeActive)
        {
            // The types are copied to an array first, because unregistering changes the collection
            // being enumerated.
            var classificationTypesForRemoval = AmbientHighlightingStyleRegistry.Instance.ClassificationTypes.ToArray();
            foreach (var classificationType in classificationTypesForRemoval)
            {
                AmbientHighlightingStyleRegistry.Instance.Unregister(classificationType);
            }

            // Re-registers the display item and .NET classification types with their default
            // styles, which are all that light mode uses.
            new DisplayItemClassificationTypeProvider().RegisterAll();
            new DotNetClassificationTypeProvider().RegisterAll();

            // cannot use AmbientHighlightingStyleRegistry.Instance.LoadFrom(stream);
            // it throws an exception, can't change the editor profile more than once
            if (isDarkThemeActive)
            {
                var assembly = Assembly.GetExecutingAssembly();

                using (var stream = assembly.GetManifestResourceStream(SyntaxEditorDarkThemePath))
                {
                    // If the resource is missing, the default styles stay in place and no error is
                    // raised.
                    if (stream != null)
                        AmbientHighlightingStyleRegistry.Instance.ImportHighlightingStyles(stream);
                }
            }
        }

        public static void UpdateImageSetForThemeChange(bool isDarkThemeActive)
        {
            // Picks the dark or light built-in image set used by the IntelliPrompt image source
            // provider.
            if (isDarkThemeActive)
            {
                CommonImageSourceProvider.DefaultImageSet = CommonImageSet.Dark;
            }
            else
            {
                CommonImageSourceProvider.DefaultImageSet = CommonImageSet.Light;
            }
        }
    }
}
