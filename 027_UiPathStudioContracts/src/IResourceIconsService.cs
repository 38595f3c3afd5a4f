/*
 * Adds and removes resource URIs, and looks up drawing brushes and drawing images by string key.
 */
using System;
using System.Windows.Markup;
using System.Windows.Media;

namespace UiPath.Studio.Contracts
{
    public interface IResourceIconsService
    {
        void AddResourceUri(Uri resourceUri);

        DrawingBrush GetBrushFromKey(string key);

        DrawingImage GetDrawingImageFromKey(string key);

        void RemoveResourceUri(Uri resourceUri);
    }
}
