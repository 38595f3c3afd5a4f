using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UiPath.Studio.Analyzer.Models;

namespace UiPath.Studio.RulesLibrary.Rules.Utils;

/// <summary>
/// Which variables an expression reads or writes: the names it uses outside string literals and
/// member accesses, compared as the expression language does (Visual Basic ignores case).
/// </summary>
internal static class ExpressionsUtils
{
    private static readonly Regex Tokens = new(@"""(?:[^""]|"""")*""|(?<!\.\s*)\b[\p{L}_][\p{L}\p{Nd}_]*\b", RegexOptions.Compiled);

    internal static List<IVariableModel> VariablesUsedByExpression(string expression, string expressionLanguage, IEnumerable<IVariableModel> variables)
    {
        if (string.IsNullOrEmpty(expression) || variables == null)
        {
            return [];
        }

        var comparer = expressionLanguage == "CSharp" ? System.StringComparer.Ordinal : System.StringComparer.OrdinalIgnoreCase;
        var names = Tokens.Matches(expression).Select(m => m.Value).Where(t => !t.StartsWith('"')).ToHashSet(comparer);
        return variables.Where(v => v?.DisplayName != null && names.Contains(v.DisplayName)).ToList();
    }

    internal static bool IsExpressionUsingAnyVariables(this string expression, string expressionLanguage, IEnumerable<IVariableModel> variables) =>
        VariablesUsedByExpression(expression, expressionLanguage, variables).Any();
}
