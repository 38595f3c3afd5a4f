/*
 * Wraps a brush's drawing in a DrawingImage so it can serve as an image source, freezing the image
 * when possible; a null brush yields null.
 */
using System.Windows.Media;

namespace UiPath.Studio.Shared.Utilities
{
    public static class DrawingExtensionMethods
    {
        public static DrawingImage ToFrozenDrawingImage(this DrawingBrush brush)
        {
            if (brush == null)
            {
                return null;
            }

            var drawingImage = new DrawingImage();
            drawingImage.Drawing = brush.Drawing;

            // The guard is needed because calling Freeze on an object that cannot be frozen
            // throws.
            if (drawingImage.CanFreeze)
            {
                drawingImage.Freeze();
            }

            return drawingImage;
        }
    }
}
