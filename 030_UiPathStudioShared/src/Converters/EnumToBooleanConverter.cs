/*
 * Maps an enum-valued binding to a bool for radio-button-style bindings. Convert reports whether
 * the bound value equals the enum member named by the string parameter, and ConvertBack turns a
 * checked state back into that member.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace UiPath.Studio.Shared.Converters
{
    public class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(parameter is string enumString))
                return DependencyProperty.UnsetValue;

            // Values outside the enum's defined members, such as unnamed flag combinations, yield
            // UnsetValue instead of false.
            if (!Enum.IsDefined(value.GetType(), value))
                return DependencyProperty.UnsetValue;

            var enumValue = Enum.Parse(value.GetType(), enumString);
            return enumValue.Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var enumString = parameter as string;
            var useIt = (bool)value;
            // Unchecking a button that has a parameter leaves the source unchanged, so only the
            // newly checked button writes.
            if (enumString != null && !useIt)
                return Binding.DoNothing;
            object result;
            // This branch runs only when there is no parameter, because the
            // unchecked-with-parameter case has already returned. "0" parses as the numeric zero
            // of targetType, and any parse failure gives UnsetValue.
            if (enumString == null || !useIt)
            {
                try
                {
                    result = Enum.Parse(targetType, "0");
                }
                catch (Exception)
                {
                    result = DependencyProperty.UnsetValue;
                }
            }
            else
                result = Enum.Parse(targetType, enumString);

            return result;
        }
    }
}
