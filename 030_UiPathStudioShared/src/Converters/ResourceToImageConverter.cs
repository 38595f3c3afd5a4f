/*
 * Resolves DrawingBrush resources through ResourceConverterBase and maps each one with
 * ToFrozenDrawingImage, so bindings receive an image rather than the brush.
 */
using System;
using System.Windows.Media;

using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.Converters
{
    public class ResourceToImageConverter : ResourceConverterBase<DrawingBrush>
    {
        public ResourceToImageConverter()
        {
        }


        public ResourceToImageConverter(Uri resourceUri) : base(resourceUri)
        {
        }

        protected override object Map(DrawingBrush resource) => resource.ToFrozenDrawingImage();
    }
}
