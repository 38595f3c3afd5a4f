/*
 * Builds an icon from a UiPath URI, taken from the converter parameter when one is given and
 * otherwise from the bound value. When the target type is DrawingBrush, the brush from
 * DrawingBrushHelper is returned unchanged; for any other target it goes through
 * ToFrozenDrawingImage. Any exception is traced and gives null.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.Converters
{
    public class UiPathUriToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var uiPathUri = parameter?.ToString() ?? value?.ToString();
                var brush = DrawingBrushHelper.FromUiPathUri(uiPathUri);
                return targetType == typeof(DrawingBrush) ? brush : brush.ToFrozenDrawingImage();
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                return null;
            }
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
