/*
 * Turns a MessageBoxImage value into a WPF bitmap of the matching Windows system icon. Convert
 * maps the enum to an Icon through GetSystemIcon and copies that icon's handle into a
 * BitmapSource; values with no icon, or values that are not a MessageBoxImage, give
 * Binding.DoNothing, which leaves the target unchanged.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace UiPath.Studio.Shared.Converters
{
    public class IconToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is MessageBoxImage image)
            {
                var icon = GetSystemIcon(image);
                if (icon != null)
                {
                    return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
            }

            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => DependencyProperty.UnsetValue;

        private Icon GetSystemIcon(MessageBoxImage image)
        {
            // MessageBoxImage aliases share numeric values, so Hand and Stop match Error,
            // Exclamation matches Warning and Asterisk matches Information; None reaches the
            // default and returns null.
            switch (image)
            {
                case MessageBoxImage.Information:
                    return SystemIcons.Information;
                case MessageBoxImage.Error:
                    return SystemIcons.Error;
                case MessageBoxImage.Warning:
                    return SystemIcons.Warning;
                case MessageBoxImage.Question:
                    return SystemIcons.Question;
                default:
                    return null;
            }
        }
    }
}
