/*
 * Builds the display for an error's source file. The path in values[0] becomes a markdown link to
 * the documentation link of the GenericErrorDetails in values[1], when it has one, and
 * MarkdownFormatToTextBlockConverter renders the result.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Converters
{
    public class ErrorSourceToMarkdownFormatConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length < 2 || values[0] == null || values[1] == null)
            {
                return null;
            }

            var filePath = values[0] as string;
            var errorDetails = values[1] as GenericErrorDetails;

            if (!string.IsNullOrEmpty(errorDetails?.DocumentationLink))
            {
                // The link's URL may carry {0} and {1} placeholders, which the markdown converter
                // fills with the culture name and the major version.
                filePath = $"[{filePath}]({errorDetails.DocumentationLink})";
            }
            return new MarkdownFormatToTextBlockConverter().Convert(filePath, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
