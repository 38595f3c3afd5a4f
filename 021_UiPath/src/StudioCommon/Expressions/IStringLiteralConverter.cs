namespace UiPath.StudioCommon.Expressions;

/// <summary>Provides methods for string literals of an expression language.</summary>
public interface IStringLiteralConverter
{
    /// <summary>Converts a value to the expression text of a string literal.</summary>
    /// <param name="value">The value.</param>
    /// <returns>The expression text.</returns>
    string ToExpressionText(string value);

    /// <summary>Tries to parse an expression text that is a single quoted string.</summary>
    /// <param name="expressionText">The expression text.</param>
    /// <param name="unescapedValue">The unescaped value.</param>
    /// <returns>Whether the expression text is a quoted string.</returns>
    bool TryParseQuotedString(string expressionText, out string unescapedValue);
}
