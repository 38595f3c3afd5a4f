// Stand-in for the control suite's code editor support (ActiproSoftware.Text,
// ActiproSoftware.Windows.Controls.SyntaxEditor.*): the registry of highlighting styles by
// classification type, the providers that register the default types, and the IntelliPrompt image set.
using System.IO;
using System.Windows.Media;
using System.Xml.Linq;
using ActiproSoftware.Text;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;

namespace ActiproSoftware.Text
{
    public interface IClassificationType
    {
        string Key { get; }
    }

    public class ClassificationType : IClassificationType
    {
        public ClassificationType(string key) => Key = key;

        public string Key { get; }
    }
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting
{
    /// <summary>
    /// This stub's style carries only foreground, background and bold, while the suite's
    /// highlighting style also holds settings such as italic and underline, which nothing here can
    /// set or import.
    /// </summary>
    public class HighlightingStyle
    {
        public Color? Foreground { get; set; }

        public Color? Background { get; set; }

        public bool? Bold { get; set; }
    }

    public class AmbientHighlightingStyleRegistry
    {
        private readonly Dictionary<string, (IClassificationType Type, HighlightingStyle Style)> _styles = new();

        public static AmbientHighlightingStyleRegistry Instance { get; } = new AmbientHighlightingStyleRegistry();

        public IEnumerable<IClassificationType> ClassificationTypes => _styles.Values.Select(v => v.Type);

        public void Register(IClassificationType classificationType, HighlightingStyle style) =>
            _styles[classificationType.Key] = (classificationType, style);

        public void Unregister(IClassificationType classificationType) => _styles.Remove(classificationType.Key);

        /// <summary>
        /// Reads the Item elements of a settings file (Name, Foreground, Background as 0xBBGGRR, BoldFont
        /// Yes/No) and sets the styles of those types, registering any type not yet known.
        /// </summary>
        public void ImportHighlightingStyles(Stream stream)
        {
            foreach (var item in XDocument.Load(stream).Descendants("Item"))
            {
                var key = (string)item.Attribute("Name");
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }
                var style = _styles.TryGetValue(key, out var known) ? known.Style : new HighlightingStyle();
                style.Foreground = ReadColor((string)item.Attribute("Foreground")) ?? style.Foreground;
                style.Background = ReadColor((string)item.Attribute("Background")) ?? style.Background;
                if (item.Attribute("BoldFont") is { } bold)
                {
                    style.Bold = string.Equals(bold.Value, "Yes", StringComparison.OrdinalIgnoreCase);
                }
                Register(known.Type ?? new ClassificationType(key), style);
            }
        }

        private static Color? ReadColor(string value)
        {
            if (string.IsNullOrEmpty(value) || !uint.TryParse(value.Replace("0x", "", StringComparison.OrdinalIgnoreCase),
                    System.Globalization.NumberStyles.HexNumber, null, out var bgr))
            {
                return null;
            }
            return Color.FromRgb((byte)bgr, (byte)(bgr >> 8), (byte)(bgr >> 16));
        }
    }
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor
{
    /// <summary>Registers the classification types of the editor's own display items (text, selection, line numbers ...).</summary>
    public class DisplayItemClassificationTypeProvider
    {
        private static readonly string[] Keys = ["PlainText", "SelectedText", "InactiveSelectedText", "LineNumbers", "CollapsedText", "IndicatorMargin"];

        public void RegisterAll()
        {
            foreach (var key in Keys)
            {
                AmbientHighlightingStyleRegistry.Instance.Register(new ClassificationType(key), new HighlightingStyle());
            }
        }
    }
}

namespace ActiproSoftware.Text.Languages.DotNet.Implementation
{
    /// <summary>Registers the classification types of .NET code (keywords, comments, strings ...).</summary>
    public class DotNetClassificationTypeProvider
    {
        private static readonly string[] Keys = ["Keyword", "Comment", "String", "Number", "Identifier", "Operator", "Punctuation", "XmlDocComment", "PreprocessorKeyword"];

        public void RegisterAll()
        {
            foreach (var key in Keys)
            {
                AmbientHighlightingStyleRegistry.Instance.Register(new ClassificationType(key), new HighlightingStyle());
            }
        }
    }
}

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation
{
    public enum CommonImageSet
    {
        Light,
        Dark,
    }

    public static class CommonImageSourceProvider
    {
        public static CommonImageSet DefaultImageSet { get; set; } = CommonImageSet.Light;
    }
}
