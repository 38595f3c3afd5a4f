/*
 * Shows an element only for values whose text parses to a positive int, and the "Inverted"
 * parameter flips the result.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace UiPath.Studio.Shared.Converters
{
    public class NullOrIntToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // For example, 3 or "3" gives Visible, while 0, -1, "abc" or null gives Collapsed, or
            // Visible when inverted.
            var isVisible = value != null && int.TryParse(value.ToString(), out int result) && result > 0;
            if (parameter != null && parameter.Equals("Inverted"))
                isVisible = !isVisible;

            return isVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
