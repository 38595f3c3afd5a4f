/*
 * String and type helpers for building generated code text: escaping quotes, readable generic type
 * names, capitalizing, suffix trimming and joining lines.
 */
using System.Collections.Generic;
using System.Text;

namespace UiPath.WebService.AssemblyGeneration;

public static class StringExtensions
{
    /// <summary>
    /// Doubles every double quote, as a C# verbatim string literal requires; say "hi" becomes say
    /// ""hi"".
    /// </summary>
    public static string VerbatimQuotes(this string text)
    {
        var sb = new StringBuilder();
        foreach (char ch in text)
        {
            sb.Append(ch);
            if (ch == '"')
                sb.Append(ch);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Replaces the backtick arity and bracketed arguments of a generic FullName with angle
    /// brackets, recursing into arguments; Dictionary&lt;string,int&gt; becomes
    /// System.Collections.Generic.Dictionary&lt;System.String,System.Int32&gt;.
    /// </summary>
    public static string GenericFriendlyName(this Type type)
    {
        string friendlyName = type.FullName;
        if (type.IsGenericType)
        {
            int backtick = friendlyName.IndexOf('`');
            if (backtick > 0)
                friendlyName = friendlyName.Remove(backtick);
            friendlyName = friendlyName + "<";
            Type[] typeParameters = type.GetGenericArguments();
            for (int i = 0; i < typeParameters.Length; ++i)
            {
                string typeParamName = GenericFriendlyName(typeParameters[i]);
                friendlyName += (i == 0 ? typeParamName : "," + typeParamName);
            }
            friendlyName = friendlyName + ">";
        }

        return friendlyName;
    }

    /// <summary>
    /// Uppercases the first character and keeps the rest, so "name" becomes "Name"; an empty string
    /// throws because value[0] does not exist.
    /// </summary>
    public static string ToCamelCase(this string value)
    {
        var first = char.ToUpper(value[0]);
        return first + value.Substring(1);
    }

    /// <summary>
    /// Removes the suffix only when it matches ignoring case, so "ServiceClient" with "client"
    /// gives "Service"; null input returns null.
    /// </summary>
    public static string TrimEnd(this string value, string trimmedText)
    {
        return value?.EndsWith(trimmedText, StringComparison.InvariantCultureIgnoreCase) == true ?
            value.Substring(0, value.Length - trimmedText.Length) : value;
    }

    public static string AsString(this IEnumerable<string> lines) => string.Join(Environment.NewLine, lines);
}
