/*
 * Builds the variable-naming rule for any container type T and exposes the expected name pattern
 * as an editable Regex parameter, whose default is DefaultRegex.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming;

internal static partial class VariableNamingRule<T> where T : IVariableContainer
{
    private const string RuleId = "ST-NMG-001";
    private const string RegexKey = "Regex";
    /// <summary>
    /// The first alternative is anchored at both ends: optional "dt_", then letters, then optional
    /// trailing digits, so "dt_Orders2" passes. The second is anchored only at the end, so any name
    /// ending in "_out_" followed by a letter and then letters, digits or underscores also passes,
    /// such as "io_out_Result".
    /// </summary>
    private const string DefaultRegex = @"^(dt_)?([A-Z]|[a-z])+([0-9])*$|_out_[A-Za-z][A-Za-z0-9_]*$";
    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    internal static Rule<T> Get()
    {
        var rule = new Rule<T>(Strings.ST_NMG_001_Name, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_NMG_001_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel
        };

        rule.Parameters.Add(
            RegexKey,
            new Parameter
            {
                Key = RegexKey,
                LocalizedDisplayName = Strings.ST_NMG_001_RegexParam,
                DefaultValue = DefaultRegex,
            });

        return rule;
    }
}
