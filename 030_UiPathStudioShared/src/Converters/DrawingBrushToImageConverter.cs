using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Converters
{
    /// <summary>
    /// Convert DrawingBrush to DrawingImage which can be used in image such as <see cref="System.Windows.Controls.Image"/>.
    /// Especially be used in MenuItem icon.
    /// </summary>
    public class DrawingBrushToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value == null)
                {
                    return null;
                }

                var inputBrush = value as DrawingBrush;
                if (inputBrush == null)
                {
                    return null;
                }

                // The use of CloneCurrentValue here (instead of Clone) ensures that all DependencyObjects and Freezables within the source instance have their current values copied as well.
                // The immediate consequences of using CloneCurrentValue here is that even if the source DrawingBrush had an animation on any of its properties,
                // the clone we're creating here won't have the animation attached to its properties, just the current values of the animation on that property,
                // which should not matter much because animations were off from the first place background activities. 
                var output = new DrawingImage();
                output.Drawing = inputBrush.Drawing.CloneCurrentValue();
                if (output.CanFreeze)
                {
                    output.Freeze();
                }

                if ("MenuItemIcon".Equals(parameter))
                {
                    return new Image
                    {
                        Source = output
                    };
                }

                return output;
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
