/*
 * Turns enum values into display strings using their DescriptionAttribute text, falling back to
 * the member name when the attribute is missing or empty; conversions to any other type go to
 * EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace UiPath.Studio.Shared.Converters
{
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The field is looked up by the value's name, so a null value or a number with no
                // single named member, such as a flag combination, yields an empty string.
                var fi = value?.GetType()?.GetField(value.ToString());

                if (fi == null)
                {
                    return string.Empty;
                }

                var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                return attributes.Length > 0 && !string.IsNullOrEmpty(attributes[0].Description) ? attributes[0].Description : value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
