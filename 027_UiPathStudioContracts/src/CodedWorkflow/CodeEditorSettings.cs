/*
 * Holds the code editor's display and behaviour options, and the constructor fills in the
 * defaults. The FontSize and TabSize setters treat 0 as a request for the default and silently
 * ignore out-of-range values, keeping the previous value.
 */
namespace UiPath.Studio.Contracts.CodedWorkflow
{
    public class CodeEditorSettings
    {
        private int _fontSize;
        private int _tabSize;

        public const int MinimumFontSize = 8;
        public const int MaximumFontSize = 100;
        public const int DefaultFontSize = 12;
        public const string DeafultFont = "Cascadia Mono";
        public const int DefaultTabSize = 4;
        public const int MaximumTabSize = 60;

        public CodeEditorSettings()
        {
            FontName = DeafultFont;
            FontSize = DefaultFontSize;
            TabSize = DefaultTabSize;
            HighlightCurrentLine = true;
            ShowStructureGuideLines = true;
            AreErrorSquigglesVisible = true;
            AreLineNumbersVisible = true;
            AutoConvertTabToSpace = true;
            IsSelectionMarginVisible = true;
            IsIndicatorMarginVisible = true;
            ShowSelectionMatches = true;
            HighlightReferences = true;

            // These two toggles default to off, while the toggles set above default to on;
            // ViewWhiteSpace is not set and stays false.
            EnableSourceDecompilation = false;
            EnableImportCompletion = false;
        }

        public string FontName { get; set; }

        /// <summary>
        /// The constructor never sets LineSpacing, so it starts at 0.
        /// </summary>
        public double LineSpacing { get; set; }

        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                // Zero maps to the default: setting 0 gives 12.
                if (value == 0)
                {
                    _fontSize = DefaultFontSize;
                    return;
                }

                // Values outside 8 through 100 are ignored: setting 7 or 101 leaves the previous
                // size, which right after construction is 12.
                if (value >= MinimumFontSize && value <= MaximumFontSize)
                {
                    _fontSize = value;
                }
            }
        }

        public int TabSize
        {
            get { return _tabSize; }
            set
            {
                // Setting 0 stores the default of 4.
                if (value == 0)
                {
                    _tabSize = DefaultTabSize;
                    return;
                }

                // Only an upper bound is checked, so a negative value such as -2 is stored; 61 is
                // ignored and 60 is kept.
                if (value <= MaximumTabSize)
                {
                    _tabSize = value;
                }
            }
        }

        public bool ViewWhiteSpace { get; set; }

        public bool HighlightCurrentLine { get; set; }

        public bool ShowStructureGuideLines { get; set; }

        public bool AreErrorSquigglesVisible { get; set; }

        public bool AreLineNumbersVisible { get; set; }

        public bool AutoConvertTabToSpace { get; set; }

        public bool IsSelectionMarginVisible { get; set; }

        public bool IsIndicatorMarginVisible { get; set; }

        public bool ShowSelectionMatches { get; set; }

        public bool HighlightReferences { get; set; }

        public bool EnableSourceDecompilation { get; set; }

        public bool EnableImportCompletion { get; set; }
    }
}
