using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace UiPath.Studio.Shared.Converters
{
    /// <summary>
    /// Converts a boolean to one of two values (true -> the first, anything else -> the second), and back.
    /// </summary>
    public class BooleanConverter<T> : IValueConverter
    {
        public BooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        public T True { get; set; }

        public T False { get; set; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is true ? True : False;

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is T typedValue && EqualityComparer<T>.Default.Equals(typedValue, True);
    }
}
