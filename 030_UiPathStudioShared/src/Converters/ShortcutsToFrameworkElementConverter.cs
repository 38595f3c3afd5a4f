/*
 * Renders shortcut text as a horizontal row of elements: each key sits in a bordered box, and each
 * joining token appears as plain separator text. Convert reads the bound value, or the converter
 * parameter when the value is null, splits it on whitespace and alternates between key chords and
 * separator words. CreateShortcut and CreateShortcutSeparator build the pieces, looking up their
 * styles in application resources. Conversion works in one direction only.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace UiPath.Studio.Shared.Converters
{
    public class ShortcutsToFrameworkElementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value ?? parameter;
            if (text is not string stringText)
            {
                return null;
            }

            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            // Split() breaks on any whitespace, so "Ctrl+C or Ctrl+Insert" gives three tokens;
            // tokens at even indexes are chords and tokens at odd indexes are separators such as
            // "or".
            var shortcuts = stringText.Split();
            for (var i = 0; i < shortcuts.Length; ++i)
            {
                if (i % 2 == 0)
                {
                    // Ctrl+Shift+S becomes the boxes Ctrl, Shift and S, with a "+" separator
                    // between each pair and none after the last.
                    var keys = shortcuts[i].Split('+');
                    for (var j = 0; j < keys.Length; ++j)
                    {
                        stackPanel.Children.Add(CreateShortcut(keys[j]));

                        if (j < keys.Length - 1)
                        {
                            stackPanel.Children.Add(CreateShortcutSeparator("+"));
                        }
                    }
                }
                else
                {
                    stackPanel.Children.Add(CreateShortcutSeparator(shortcuts[i]));
                }
            }

            return stackPanel;
        }

        [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "This exact instance cannot be disposed because it is unknown")]
        private Border CreateShortcut(string text)
        {
            return new Border
            {
                Style = Application.Current.TryFindResource("BlueShortcutBorderStyle") as Style,
                Child = new TextBlock
                {
                    Text = text
                }
            };
        }

        [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "This exact instance cannot be disposed because it is unknown")]
        private TextBlock CreateShortcutSeparator(string text)
        {
            return new TextBlock
            {
                Text = text,
                Style = Application.Current.TryFindResource("ShortcutSeparatorStyle") as Style
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
