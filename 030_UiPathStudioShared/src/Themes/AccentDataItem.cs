/*
 * Immutable pairing of one accent color with the theme resource keys it belongs to.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ActiproSoftware.Windows.Themes;

namespace UiPath.Studio.Shared.Themes
{
    internal class AccentDataItem
    {
        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        public System.Windows.Media.Color Color { get; private set; }
        /// <summary>
        /// Stored as given, not copied.
        /// </summary>
        public IEnumerable<ResourceKey> ResourceKeys { get; private set; }

        public AccentDataItem(System.Windows.Media.Color color, IEnumerable<ResourceKey> resourceKeys)
        {
            this.Color = color;
            this.ResourceKeys = resourceKeys;
        }
    }
}
