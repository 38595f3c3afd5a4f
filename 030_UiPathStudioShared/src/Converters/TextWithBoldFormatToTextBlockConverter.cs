/*
 * Builds a wrapping TextBlock from a string whose tag pairs mark semi-bold spans. Convert matches
 * each pair non-greedily with a regex, adds the plain text before it and then a SemiBold run for
 * its inner text. It then continues on the rest of the string and appends whatever text is left at
 * the end. Blank input, or an exception during parsing, returns a TextBlock holding the raw text.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace UiPath.Studio.Shared.Converters
{
    /// <summary>
    /// Converter which formats the given text into `TextBlock` by showing words within <b></b> tags as bold text
    /// </summary>
    public class TextWithBoldFormatToTextBlockConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;

            // Null, empty or whitespace-only input skips parsing and gives a plain TextBlock
            // without wrapping.
            if (string.IsNullOrWhiteSpace(text))
            {
                return new TextBlock() { Text = text };
            }

            try
            {
                var textBlock = new TextBlock()
                {
                    TextWrapping = TextWrapping.Wrap
                };

                var startTag = "<b>";
                var endTag = "</b>";
                // initial build text for regex
                var linkTemplate = string.Format("{0}(.*?){1}", startTag, endTag);

                var regexPatter = new Regex(linkTemplate);
                var matches = regexPatter.Matches(text);

                // no matches found, return raw text
                if (matches == null || matches.Count == 0)
                {
                    textBlock.Inlines.Add(text);
                    return textBlock;
                }

                foreach (Match match in matches)
                {
                    // The text is cut after each match, so IndexOf searches the shrinking
                    // remainder; for "a<b>x</b>b<b>y</b>" the second pass sees "b<b>y</b>" and
                    // finds the match at 1.
                    var matchIndex = text.IndexOf(match.Value);

                    var nonBoldText = text.Substring(0, matchIndex);

                    // add text before matched result
                    textBlock.Inlines.Add(nonBoldText);
                    // run is the inner length: "<b>x</b>" is 8 characters, and subtracting 3 and 4
                    // leaves 1; an empty pair "<b></b>" gives 0 and adds no run.
                    var run = match.Value.Length - startTag.Length - endTag.Length;

                    // if actual matched text not empty, add it to text block
                    if (run > 0)
                    {
                        var boldText = match.Value.Substring(startTag.Length, run);
                        textBlock.Inlines.Add(
                            new Run(boldText)
                            {
                                FontWeight = FontWeights.SemiBold
                            });
                    }

                    // remaining text after match
                    text = text.Substring(matchIndex + match.Value.Length);
                }

                if (!string.IsNullOrEmpty(text))
                {
                    textBlock.Inlines.Add(text);
                }

                return textBlock;
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
                return new TextBlock
                {
                    Text = value as string
                };
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
