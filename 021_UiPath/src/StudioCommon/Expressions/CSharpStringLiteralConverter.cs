/*
 * Turns strings into C# literal text and recognizes expression text that is exactly one string
 * literal, both through Roslyn's C# syntax factory; the check also re-escapes the parsed value to
 * confirm the input is in canonical form.
 */
namespace UiPath.StudioCommon.Expressions;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

/// <summary>Provides methods for C# string literals.</summary>
internal sealed class CSharpStringLiteralConverter : IStringLiteralConverter
{
    /// <summary>Singleton instance.</summary>
    public static CSharpStringLiteralConverter Instance { get; } = new();

    private CSharpStringLiteralConverter()
    {
    }

    /// <inheritdoc/>
    public string ToExpressionText(string value)
    {
        return value is null ? null : SyntaxFactory.Literal(value).Text;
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

        return
            parsed.IsKind(SyntaxKind.StringLiteralToken)
            && (parsed.Span.Length == expressionText.Length)
            && !parsed.ContainsDiagnostics
            && (value = parsed.Value as string) is not null
            && (expressionText.StartsWith("@\"") || ToExpressionText(value) == expressionText)
            && (unescapedValue = value) is not null;
    }
}
