/*
 * Shows an element when its bound collection has at least one item and collapses it when the
 * collection is empty. Null and non-collection values stay visible.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Data;

namespace UiPath.Studio.Shared.Converters
{
    public class IEnumerableToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is IEnumerable values)
            {
                // Only the first MoveNext is checked, so the sequence is never counted. For
                // example, an empty list gives Collapsed and a one-item array gives Visible.
                return values.GetEnumerator()
                             .MoveNext()
                       ? Visibility.Visible
                       : Visibility.Collapsed;
            }

            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
