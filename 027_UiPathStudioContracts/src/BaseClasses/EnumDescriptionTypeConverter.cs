/*
 * Converts enum values to and from display text taken from each member's DescriptionAttribute,
 * using the plain member name when a member has no description or an empty one. A string becomes
 * an enum value only when it exactly matches a description; other strings and other destination
 * types go to the base EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace UiPath.Studio.Contracts.BaseClasses
{
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // A null value yields a null field and so an empty string; so does a flag
                // combination, whose ToString text such as "A, B" names no single field.
                var fieldInfo = value?.GetType()?.GetField(value.ToString());

                if (fieldInfo == null)
                    return string.Empty;

                // Only the first DescriptionAttribute counts. For example, Description("") is
                // treated like no attribute and returns value.ToString().
                var descriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                return descriptionAttributes.Length > 0 && !string.IsNullOrEmpty(descriptionAttributes[0].Description) ?
                            descriptionAttributes[0].Description : value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string stringValue)
            {
                foreach (var fieldInfo in EnumType.GetFields())
                {
                    var descriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (descriptionAttributes.Length == 0)
                        continue;

                    // Matching is exact and case-sensitive; a member name without a description
                    // attribute is skipped here and left for the base converter to parse.
                    if (descriptionAttributes[0].Description == stringValue)
                        return Enum.Parse(EnumType, fieldInfo.Name);
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
