/*
 * Turns an argument's default-value expression text into a typed value when it is a simple
 * literal, and returns null whenever it can't. TryParse unwraps nullable types, rejects
 * collections and trims the text. It then sends the text to string-literal, enum or TypeConverter
 * parsing, and turns any exception from those paths into null, so callers read null as "no usable
 * default".
 */
namespace UiPath.StudioWeb.StudioCommon.EntryPoints;

using System;
using System.Collections;
using System.ComponentModel;
using UiPath.StudioCommon.Expressions;

internal static class DefaultValueParser
{
    public static object TryParse(Type argumentType, string expression, ExpressionLanguage expressionLanguage)
    {
        if (string.IsNullOrWhiteSpace(expression))
        {
            return null;
        }

        // A nullable type such as int? becomes int here, so a nullable argument parses like its
        // underlying type.
        var type = Nullable.GetUnderlyingType(argumentType) ?? argumentType;

        if (IsCollectionType(type))
        {
            return null;
        }

        var trimmed = expression.Trim();

        try
        {
            if (type == typeof(string))
            {
                return TryParseString(trimmed, expressionLanguage);
            }

            if (type.IsEnum)
            {
                return TryParseEnum(type, trimmed);
            }

            return TryParseWithTypeConverter(type, trimmed);
        }
        catch
        {
            return null;
        }
    }

    private static bool IsCollectionType(Type type)
    {
        // Strings implement IEnumerable too, so they are excluded explicitly or every string
        // argument would be rejected as a collection.
        return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type);
    }

    private static object TryParseString(string expression, ExpressionLanguage language)
    {
        if (StringLiteralConverterFactory.ForLanguage(language).TryParseQuotedString(expression, out var value))
        {
            return value;
        }

        return null;
    }

    private static object TryParseEnum(Type enumType, string expression)
    {
        var enumName = expression;
        // A qualified name such as Color.Red is cut to Red. A trailing dot, as in "Color.", leaves
        // no name and yields null.
        var lastDotIndex = expression.LastIndexOf('.');
        if (lastDotIndex >= 0)
        {
            if (lastDotIndex >= expression.Length - 1)
            {
                return null;
            }
            enumName = expression.Substring(lastDotIndex + 1);
        }

        if (Enum.IsDefined(enumType, enumName))
        {
            return Enum.Parse(enumType, enumName);
        }

        return null;
    }

    private static object TryParseWithTypeConverter(Type type, string expression)
    {
        var converter = TypeDescriptor.GetConverter(type);
        if (converter is not null && converter.CanConvertFrom(typeof(string)))
        {
            // Invariant culture keeps the result independent of the machine locale, so "1.5"
            // parses as one and a half for a double everywhere.
            return converter.ConvertFromInvariantString(expression);
        }

        return null;
    }

}
