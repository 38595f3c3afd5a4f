/*
 * Renders text containing [name](url) links as a wrapping TextBlock whose inlines alternate plain
 * text and hyperlinks. Each URL is formatted with the UI culture name and the application's major
 * file version before use. Empty input and any failure produce a plain TextBlock of the input.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO.Abstractions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace UiPath.Studio.Shared.Converters
{
    public class MarkdownFormatToTextBlockConverter : IValueConverter
    {
        /// <summary>
        /// Read only when a link is built, so the file version lookup happens on first use.
        /// </summary>
        private static Lazy<Version> CurrentVersion { get; } = new Lazy<Version>(GetCurrentVersion);

        /// <summary>
        /// Captured once per process, so later culture changes are not seen; for example, "en-US"
        /// becomes "en_US".
        /// </summary>
        private static string DocumentationCultureName { get; } = CultureInfo.CurrentUICulture.Name.Replace("-", "_");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var inputString = value as string;
            if (string.IsNullOrWhiteSpace(inputString))
            {
                return new TextBlock { Text = inputString };
            }

            try
            {
                var textBlock = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    HorizontalAlignment = HorizontalAlignment.Left
                };

                // Matches a bracketed name without nested brackets, then at most one whitespace,
                // then a parenthesized URL with no closing parenthesis inside.
                var stringPattern = @"\[([^\[\]]+)\]\s?\(([^)]+)\)";
                var regEx = new Regex(stringPattern);
                var matchCollection = regEx.Matches(inputString);

                if (matchCollection == null || matchCollection.Count == 0)
                {
                    textBlock.Inlines.Add(inputString);
                    return textBlock;
                }

                foreach (Match match in matchCollection)
                {
                    // inputString is cut after each match, so IndexOf finds this match's start in
                    // the remaining text. For example, "Read [Help](U) now" adds "Read ", then a
                    // link "Help", then " now" after the loop.
                    var matchIndex = inputString.IndexOf(match.Value);
                    var substring = inputString.Substring(0, matchIndex);
                    textBlock.Inlines.Add(substring);
                    var name = Regex.Match(match.Value, @"\[.*\]").Value.Trim('[', ']');
                    var url = Regex.Match(match.Value, @"\(.*\)").Value.Trim('(', ')');
                    if (name.Length > 0 && url.Length > 0)
                    {
                        var run = new Run(name);
                        // {0} receives the culture name and {1} the major version. An index above
                        // {1}, unbalanced braces or a relative URL throws here or in Uri, which
                        // sends the whole conversion to the catch.
                        var formatedUrl = string.Format(url, DocumentationCultureName, CurrentVersion.Value.Major);
                        var hyperlink = new Hyperlink(run)
                        {
                            NavigateUri = new Uri(formatedUrl)
                        };
                        hyperlink.RequestNavigate += (s, e) =>
                        {
                            try
                            {
                                // Starts a process for the absolute URI. Handled stays false when
                                // starting fails, and the error is only traced.
                                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                                e.Handled = true;
                            }
                            catch (Exception ex)
                            {
                                Trace.TraceError(ex.ToString());
                            }
                        };
                        textBlock.Inlines.Add(hyperlink);
                    }
                    inputString = inputString.Substring(matchIndex + match.Value.Length);
                }
                if (!string.IsNullOrEmpty(inputString))
                {
                    textBlock.Inlines.Add(inputString);
                }

                return textBlock;
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
                // Uses value because the loop has already trimmed inputString.
                return new TextBlock { Text = value as string };
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private static Version GetCurrentVersion()
        {
            // GetEntryAssembly can return null, for example under unmanaged hosts, so the
            // executing assembly serves as the fallback.
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            return new Version(versionInfo.FileVersion);
        }
    }
}
