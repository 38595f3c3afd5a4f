/*
 * Checks every variable of the container against a naming regex and reports each display name that
 * fails. The regex comes from the rule parameter or DefaultRegex. The shared helper turns the
 * collected messages into the result.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Naming;

internal static partial class VariableNamingRule<T>
{
    private static InspectionResult Inspect(T container, Rule ruleInstance)
    {
        // An empty value counts as unset, since an empty regex would match every name.
        var regex = ruleInstance.Parameters.TryGetValue(RegexKey, out var parameter) && !string.IsNullOrEmpty(parameter.Value)
            ? parameter.Value
            : DefaultRegex;
        var convention = new Regex(regex);
        var inspectionMessages = new List<InspectionMessage>();
        foreach (var variable in container.Variables)
        {
            // IsMatch is unanchored, so a pattern needs ^ and $ to constrain the whole name rather
            // than any part of it.
            if (!convention.IsMatch(variable.DisplayName))
            {
                inspectionMessages.Add(new ActivityMessage
                {
                    Message = string.Format(Strings.ST_NMG_001_ErrorFormat, variable.DisplayName, regex),
                    SourceMember = variable,
                });
            }
        }

        return Helpers.ComputeInspectionResult(ruleInstance, inspectionMessages);
    }
}
