using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using CSharpSyntaxFacts = Microsoft.CodeAnalysis.CSharp.SyntaxFacts;
using CSharpSyntaxKind = Microsoft.CodeAnalysis.CSharp.SyntaxKind;
using VisualBasicSyntaxFacts = Microsoft.CodeAnalysis.VisualBasic.SyntaxFacts;

namespace UiPath.Studio.Shared
{
    public static class StringExtensions
    {
        /// <summary>
        /// A name usable as an identifier in generated code of the language ("C#" or "VB"): each
        /// character an identifier can't hold becomes <paramref name="replacement"/>, and the
        /// replacement goes in front of a name that starts with a digit, is empty or is a reserved
        /// keyword. "Credential Access" gives "Credential_Access", "1st" gives "_1st", "class" gives "_class".
        /// </summary>
        public static string ToValidIdentifier(this string value, char replacement = '_', string language = "C#")
        {
            if (value == null)
                return null;
            var visualBasic = string.Equals(language, "VB", StringComparison.OrdinalIgnoreCase);
            var builder = new StringBuilder(value.Length + 1);
            foreach (var c in value)
                builder.Append((visualBasic ? VisualBasicSyntaxFacts.IsIdentifierPartCharacter(c) : CSharpSyntaxFacts.IsIdentifierPartCharacter(c)) ? c : replacement);
            var result = builder.ToString();
            var startsWell = result.Length > 0 && (visualBasic ? VisualBasicSyntaxFacts.IsIdentifierStartCharacter(result[0]) : CSharpSyntaxFacts.IsIdentifierStartCharacter(result[0]));
            var isKeyword = visualBasic
                ? VisualBasicSyntaxFacts.IsReservedKeyword(VisualBasicSyntaxFacts.GetKeywordKind(result))
                : CSharpSyntaxFacts.GetKeywordKind(result) != CSharpSyntaxKind.None;
            return startsWell && !isKeyword ? result : replacement + result;
        }

        /// <summary>
        /// A C# class name made of the text, by the rules of <see cref="ToValidIdentifier"/>.
        /// </summary>
        public static string ToValidClassName(this string value, char replacement = '_') => value.ToValidIdentifier(replacement);

        /// <summary>
        /// A name usable as an XML element or attribute name (without prefix): characters a name
        /// can't hold become <paramref name="replacement"/>, which also goes in front of a name that
        /// can't start as it does.
        /// </summary>
        public static string ToValidXMLName(this string value, char replacement = '_')
        {
            if (value == null)
                return null;
            var result = new string(value.Select(c => XmlConvert.IsNCNameChar(c) ? c : replacement).ToArray());
            return result.Length > 0 && XmlConvert.IsStartNCNameChar(result[0]) ? result : replacement + result;
        }

        /// <summary>
        /// The text with its first letter in lower case: "EntityName" gives "entityName".
        /// </summary>
        public static string ToCamelCase(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            return char.ToLowerInvariant(value[0]) + value.Substring(1);
        }

        /// <summary>
        /// The text before the first <paramref name="separator"/>, or all of it when there is none:
        /// "System.Activities.Statements.Sequence, System.Activities" before ',' gives the type name.
        /// </summary>
        public static string SubstringBefore(this string value, char separator)
        {
            var index = value?.IndexOf(separator) ?? -1;
            return index < 0 ? value : value.Substring(0, index);
        }

        /// <summary>
        /// The items of a delimited list, each trimmed, empty ones dropped: "a, b,,c " gives a, b, c.
        /// </summary>
        public static string[] SplitByAndTrim(this string value, char separator)
        {
            return value?.Split(separator, StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
        }

        /// <summary>
        /// Replaces the first <paramref name="count"/> occurrences of <paramref name="oldValue"/> (ordinal).
        /// </summary>
        public static string ReplaceFirstN(this string value, string oldValue, string newValue, int count)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(oldValue))
                return value;
            var builder = new StringBuilder();
            var start = 0;
            for (var replaced = 0; replaced < count; replaced++)
            {
                var index = value.IndexOf(oldValue, start, StringComparison.Ordinal);
                if (index < 0)
                    break;
                builder.Append(value, start, index - start).Append(newValue);
                start = index + oldValue.Length;
            }
            return builder.Append(value, start, value.Length - start).ToString();
        }

        /// <summary>
        /// The text without any white space: "My Project" gives "MyProject".
        /// </summary>
        public static string StripWhitespaces(this string value)
        {
            return value == null ? null : new string(value.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// The trimmed text with each run of white space made one dot, as a package id is made of a
        /// project name: "My  Project" gives "My.Project".
        /// </summary>
        public static string ReplaceWhitespacesWithDot(this string value)
        {
            return value == null ? null : Regex.Replace(value.Trim(), @"\s+", ".");
        }
    }
}
