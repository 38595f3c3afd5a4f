/*
 * TextBlock that rebuilds its inline runs from DisplayText, splitting the text around every
 * case-insensitive match of SearchString. Matched runs get the highlight brush, the chosen font
 * style and bold weight. A rebuild is triggered by changes to DisplayText or SearchString, and by
 * Foreground changes while the label is loaded. Before rebuilding, UpdateRequired compares against
 * the last text, search string and solid foreground colour used, so repeated triggers with the
 * same inputs leave the runs alone.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;

namespace UiPath.Studio.Shared.Controls
{
    /// <summary>
    /// Custom control that displays text within a TextBlock control where a particular substring is highlighted
    /// based on the SearchResultColor.
    /// </summary>
    public class SearchResultLabel : TextBlock
    {
        public static readonly DependencyProperty DisplayTextProperty =
            DependencyProperty.Register(nameof(DisplayText), typeof(string), 
                typeof(SearchResultLabel), new PropertyMetadata(string.Empty, DisplayTextChanged));

        /// <summary>
        /// Brush for matched runs. It is Tomato unless set.
        /// </summary>
        public static readonly DependencyProperty SearchResultColorProperty =
            DependencyProperty.Register(nameof(SearchResultColor), typeof(Brush), 
                typeof(SearchResultLabel), new PropertyMetadata(Brushes.Tomato));

        public static readonly DependencyProperty SearchResultFontStyleProperty =
            DependencyProperty.Register(nameof(SearchResultFontStyle), typeof(FontStyle),
                typeof(SearchResultLabel), new PropertyMetadata(FontStyles.Normal));

        public static readonly DependencyProperty SearchStringProperty =
            DependencyProperty.Register(nameof(SearchString), typeof(string), 
                typeof(SearchResultLabel), new PropertyMetadata(string.Empty, SearchStringChanged));

        /// <summary>
        /// Used to watch Foreground changes. Its handler is attached only between Loaded and
        /// Unloaded.
        /// </summary>
        private DependencyPropertyDescriptor _foregroundPropertyDescriptor;

        public SearchResultLabel()
        {
            _foregroundPropertyDescriptor = DependencyPropertyDescriptor.FromProperty(ForegroundProperty, GetType());
            Loaded += SearchResultLabel_Loaded;
            Unloaded += SearchResultLabel_Unloaded;
        }

        public string DisplayText
        {
            get => (string) GetValue(DisplayTextProperty);
            set => SetValue(DisplayTextProperty, value);
        }

        public Brush SearchResultColor
        {
            get => (Brush) GetValue(SearchResultColorProperty);
            set => SetValue(SearchResultColorProperty, value);
        }

        public FontStyle SearchResultFontStyle
        {
            get => (FontStyle) GetValue(SearchResultFontStyleProperty);
            set => SetValue(SearchResultFontStyleProperty, value);
        }

        public string SearchString
        {
            get => (string) GetValue(SearchStringProperty);
            set => SetValue(SearchStringProperty, value);
        }

        private Run CreateSearchResultSegment()
        {
            // Starts from a standard run, so matches keep the label's font family, size and
            // stretch, then overrides colour, style and weight.
            var run = CreateStandardSegment();

            // indicate the search result
            run.Foreground = SearchResultColor;
            run.FontStyle = SearchResultFontStyle;
            run.FontWeight = FontWeights.Bold;

            return run;
        }

        private Run CreateStandardSegment()
        {
            // Copies the label's font settings at build time. Only changes to text, search string
            // or a solid foreground colour rebuild these runs.
            return new Run
            {
                Foreground = Foreground,
                FontFamily = FontFamily,
                FontSize = FontSize,
                FontStretch = FontStretch,
                FontStyle = FontStyle
            };
        }

        /// <summary>
        /// Rebuilds so the standard runs, which hold the brush copied at build time, take the new
        /// foreground.
        /// </summary>
        private void ForegroundChangedHandler(object sender, EventArgs r)
        {
            UpdateTextLayout();
        }

        private static void DisplayTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateControlLayout(d);
        }

        private static void SearchStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateControlLayout(d);
        }

        /// <summary>
        /// Both static change callbacks end here. The cast skips any owner that is not a
        /// SearchResultLabel.
        /// </summary>
        private static void UpdateControlLayout(DependencyObject d)
        {
            var label = d as SearchResultLabel;
            label?.UpdateTextLayout();
        }

        private void UpdateTextLayout()
        {
            // Skips the rebuild when the text, the search string and the solid foreground colour
            // all match the last build.
            if (!UpdateRequired())
                return;

            Inlines.Clear();

            var text = DisplayText ?? string.Empty;
            var searchString = SearchString ?? string.Empty;
            var searchStringLength = searchString?.Length ?? 0;

            // Example: text "Abcab" with search "ab". First, i=0, so there is no standard run, the
            // match "Ab" is added, and the text becomes "cab". Next, i=1, so "c" and then the
            // match "ab" are added, and the text becomes empty, which ends the loop.
            while (text.Length > 0)
            {
                // 1 find the leftmost occurrence of the search string
                var i = (searchStringLength > 0)
                    ? text.IndexOf(searchString, StringComparison.InvariantCultureIgnoreCase)
                    : -1;

                // 2 if not found create standard segment with whole string, add to collection and end processing
                var standardSegmentText = (i > -1)
                    ? text.Substring(0, i)
                    : text;

                // 3 add the text before the search result as a standard segment
                if (standardSegmentText.Length > 0)
                {
                    var standardSegment = CreateStandardSegment();
                    standardSegment.Text = standardSegmentText;
                    Inlines.Add(standardSegment);
                }

                if (i < 0)
                    break;

                // 4 create search result segment with the found string and add to collection
                var searchResultSegment = CreateSearchResultSegment();
                // The match is cut from the displayed text and not from SearchString, so the
                // original casing is shown.
                searchResultSegment.Text = text.Substring(i, searchStringLength);

                Inlines.Add(searchResultSegment);

                // 5 remove processed substring from original string and loop back to step 1
                text = text.Substring(standardSegmentText.Length + searchStringLength);
            }
        }

        private bool UpdateRequired()
        {
            var updateRequired = false;

            // Each check also records the new value, so all three cached values stay current even
            // after an earlier check has already asked for a rebuild.
            if (_lastDisplayText != DisplayText)
            {
                updateRequired = true;
                _lastDisplayText = DisplayText;
            }

            if (_lastSearchString != SearchString)
            {
                updateRequired = true;
                _lastSearchString = SearchString;
            }

            // Only solid brushes are compared, by colour. A non-solid brush never causes a rebuild
            // through this check.
            if (Foreground is SolidColorBrush solidColorBrush && _lastForegroundColor != solidColorBrush.Color)
            {
                _lastForegroundColor = solidColorBrush.Color;
                updateRequired = true;
            }
           
            return updateRequired;
        }

        /// <summary>
        /// Start equal to the property defaults, so the first build happens on the first real
        /// change.
        /// </summary>
        private string _lastSearchString = string.Empty;
        private string _lastDisplayText = string.Empty;
        private Color _lastForegroundColor = Color.FromRgb(0,0,0);

        private void SearchResultLabel_Loaded(object sender, RoutedEventArgs e)
        {
            // Attached on load and removed on unload, so each load cycle adds exactly one handler.
            _foregroundPropertyDescriptor.AddValueChanged(this, ForegroundChangedHandler);
        }

        private void SearchResultLabel_Unloaded(object sender, RoutedEventArgs e)
        {
            _foregroundPropertyDescriptor.RemoveValueChanged(this, ForegroundChangedHandler);
        }

    }
}
