/*
 * Mirrors the C# converter for Visual Basic: literals are built by doubling embedded quotes, and
 * parsing uses Roslyn's Visual Basic tokenizer.
 */
namespace UiPath.StudioCommon.Expressions;

using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.CodeAnalysis.VisualBasic.Syntax;

/// <summary>Provides methods for Visual Basic string literals.</summary>
internal sealed class VisualBasicStringLiteralConverter : IStringLiteralConverter
{
    /// <summary>Singleton instance.</summary>
    public static VisualBasicStringLiteralConverter Instance { get; } = new();

    private VisualBasicStringLiteralConverter()
    {
    }

    /// <inheritdoc/>
    [SuppressMessage("Minor Bug", "S4056:Overloads with a \"System.Globalization.CultureInfo\" or \"System.IFormatProvider\" parameter should be used", Justification = "Does not apply.")]
    public string ToExpressionText(string value)
    {
        // Doubling is the only escape inside a Visual Basic literal, so say "hi" becomes "say
        // ""hi""" inside the outer quotes.
        return value is null ? null : "\"" + value.Replace("\"", "\"\"") + "\"";
    }

    /// <inheritdoc/>
    public bool TryParseQuotedString(string expressionText, out string unescapedValue)
    {
        unescapedValue = default;
        if (string.IsNullOrEmpty(expressionText))
        {
            return false;
        }

        var parsed = SyntaxFactory.ParseToken(expressionText);
        string value;
        // Unlike the C# converter there is no round-trip comparison, so any error-free literal
        // that spans the whole text is accepted; trailing content such as & b or a space sits
        // outside the span and yields false.
        return
            parsed.IsKind(SyntaxKind.StringLiteralToken)
            && (parsed.Span.Length == expressionText.Length)
            && !parsed.ContainsDiagnostics
            && (value = parsed.Value as string) is not null
            && (unescapedValue = value) is not null;
    }
}
