namespace UiPath.StudioCommon.Expressions;

/// <summary>Creates an <see cref="IStringLiteralConverter"/> that corresponds to an <see cref="ExpressionLanguage"/>.</summary>
public static class StringLiteralConverterFactory
{
    /// <summary>
    /// Creates an <see cref="IStringLiteralConverter"/> that corresponds to an <see cref="ExpressionLanguage"/>.
    /// </summary>
    /// <param name="language">Programming language.</param>
    /// <returns>String literal converter.</returns>
    public static IStringLiteralConverter ForLanguage(ExpressionLanguage language)
    {
        return language == ExpressionLanguage.CSharp
            ? CSharpStringLiteralConverter.Instance
            : (IStringLiteralConverter)VisualBasicStringLiteralConverter.Instance;
    }
}
