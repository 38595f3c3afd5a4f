/*
 * Resolves a resource URI string to a frozen DrawingBrush: it parses the string into a dictionary
 * path and a key, then looks the brush up in that resource dictionary.
 */
using System;
using System.Windows.Media;

using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Utilities
{
    public class DrawingBrushHelper
    {
        public static DrawingBrush FromUiPathUri(string uri)
        {
            if (uri == null)
            {
                return null;
            }

            // Null when the string cannot be parsed as a resource URI, which gives the same null
            // result as a null input.
            var resource = ResourceUriDefinition.FromUiPathUriString(uri);
            if (resource == null)
            {
                return null;
            }

            var resourceLocator = new ResourceLocator(new Uri(resource.DictionaryFullPath));
            var drawingBrush = resourceLocator.GetFromKey<DrawingBrush>(resource.DictionaryKey);
            if (drawingBrush != null)
            {
                // Freezing makes the brush immutable, so it can be shared and used from other
                // threads.
                drawingBrush.Freeze();
                return drawingBrush;
            }

            return null;
        }
    }
}
