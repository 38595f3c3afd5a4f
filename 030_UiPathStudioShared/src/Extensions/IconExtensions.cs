/*
 * Wraps vector drawings in WPF Image controls. The small variants are fixed at 16 by 16, while
 * ToImage leaves sizing to layout. The DrawingBrush overload first converts through
 * ToFrozenDrawingImage and returns null when the brush is null or the conversion gives nothing.
 */
using System.Windows.Controls;
using System.Windows.Media;

using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.Extensions
{
    public static class IconExtensions
    {
        public const int SmallImageWidth = 16;
        public const int SmallImageHeight = 16;

        public static Image ToSmallImage(this DrawingImage drawingImage)
        {
            // Uniform stretch keeps the aspect ratio, so a non-square drawing is letterboxed
            // inside the square box.
            return new Image
            {
                Source = drawingImage,
                Stretch = Stretch.Uniform,
                Width = SmallImageWidth,
                Height = SmallImageHeight
            };
        }

        public static Image ToSmallImage(this DrawingBrush drawingBrush)
        {
            if (drawingBrush == null)
            {
                return null;
            }
            DrawingImage image = drawingBrush.ToFrozenDrawingImage();
            if (image == null)
            {
                return null;
            }
            return image.ToSmallImage();
        }

        public static Image ToImage(this DrawingImage drawingImage)
        {
            return new Image
            {
                Source = drawingImage,
                Stretch = Stretch.Uniform
            };
        }
    }
}
