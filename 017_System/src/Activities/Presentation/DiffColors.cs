/*
 * Resolves diff brushes by resource key and keeps them in a static cache that every caller shares.
 * Opaque brushes come from the application's resources. A semi-transparent variant is built once
 * from the opaque brush of the same key and cached under that key plus a suffix. Once cached, a
 * brush keeps being returned even if the application resource changes later.
 */
using System.Windows;
using System.Windows.Media;

namespace System.Activities.Presentation
{
    internal static class DiffColors
    {
        /// <summary>
        /// Resource key of the hatch brush for diff placeholders.
        /// </summary>
        public const string HatchBrushKey = "Diff_HatchBrush";

        /// <summary>
        /// Resource key of the opaque hatch brush for diff placeholders.
        /// </summary>
        public const string OpaqueHatchBrushKey = "Diff_OpaqueHatchBrush";

        public const string ItemAddedBrushKey = "Diff_ItemAddedColorBrush";
        public const string ItemDeletedBrushKey = "Diff_ItemDeletedColorBrush";
        public const string ItemModifiedBrushKey = "Diff_ItemModifiedColorBrush";

        public const string GutterAddedBrushKey = "Diff_GutterAddedBrush";
        public const string GutterDeletedBrushKey = "Diff_GutterDeletedBrush";

        public const string ArrowEndPointAddedKey = "ModernArrowEndPointDiffAdded";
        public const string ArrowEndPointDeletedKey = "ModernArrowEndPointDiffDeleted";

        private const double SemiTransparentOpacity = 0.5;
        private const string SemiTransparentSuffix = "Transparent";

        /// <summary>
        /// The ResourceDictionary indexer yields null for a missing key, and the cache check relies
        /// on that.
        /// </summary>
        private static readonly ResourceDictionary Cache = new ResourceDictionary();

        public static Brush Get(string key, bool isSemiTransparent = false)
        {
            // For example, ItemAddedBrushKey with transparency looks up
            // Diff_ItemAddedColorBrushTransparent in the cache.
            string cacheKey = isSemiTransparent ? key + SemiTransparentSuffix : key;

            // Check cache first
            Brush cached = Cache[cacheKey] as Brush;
            if (cached is not null)
            {
                return cached;
            }

            if (isSemiTransparent)
            {
                // Create semi-transparent clone from opaque version
                SolidColorBrush opaqueBrush = Get(key, isSemiTransparent: false) as SolidColorBrush;
                // Only a SolidColorBrush can be made translucent; any other brush type, or a
                // missing resource, yields null.
                if (opaqueBrush is null)
                {
                    return null;
                }

                SolidColorBrush transparentBrush = CloneBrush(opaqueBrush);
                Cache[cacheKey] = transparentBrush;
                return transparentBrush;
            }
            else
            {
                // Look up from application resources
                Brush brush = Application.Current?.TryFindResource(key) as Brush;
                // Lookups that find nothing, or that run with no current Application, are not
                // cached and are retried on every call.
                if (brush is not null)
                {
                    Cache[key] = brush;
                    return brush;
                }
            }

            return null;
        }

        private static SolidColorBrush CloneBrush(SolidColorBrush source)
        {
            SolidColorBrush clone = source.Clone();
            // Freezing after setting the opacity keeps the shared clone from being altered and
            // lets it be used across threads.
            clone.Opacity = SemiTransparentOpacity;
            clone.Freeze();
            return clone;
        }
    }
}
