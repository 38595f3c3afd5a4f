/*
 * Builds a Studio analyzer rule that flags variables whose display names are longer than a
 * configurable maximum. Get registers Inspect as the callback and adds a "Length" parameter that
 * defaults to 30 and is constrained by a pattern of an optional plus sign followed by digits.
 * Inspect resolves the limit through GetLengthParameter, writes one message per over-long name
 * and, if any exist, returns a failing result at the rule instance's configured error level.
 */
using System.Collections.Generic;
using System.Diagnostics;

using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming
{
    internal static class VariableLengthRule
    {
        private const string RuleId = "ST-NMG-008";
        private const string LengthParameterKey = "Length";
        private const string ConstraintRegex = "[+]?\\d+";
        private const int DefaultLength = 30;
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;
        internal static Rule<IActivityModel> Get()
        {
            var rule = new Rule<IActivityModel>(
                Strings.ST_NMG_008_Name,
                RuleId,
                Inspect)
            {
                RecommendationMessage = Strings.ST_NMG_008_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel,
            };
            rule.Parameters.Add(LengthParameterKey, new Parameter()
            {
                Key = LengthParameterKey,
                LocalizedDisplayName = Strings.ST_NMG_008_ParamLength,
                DefaultValue = DefaultLength.ToString(),
                ConstraintRegex = ConstraintRegex
            });
            return rule;
        }

        private static InspectionResult Inspect(IActivityModel activityModel, Rule ruleInstance)
        {
            // The limit is resolved once per inspection, so every variable of the activity is
            // checked against the same value.
            var maximumLength = GetLengthParameter(ruleInstance);
            var messages = new List<string>();
            foreach (var variable in activityModel.Variables)
            {
                // The comparison is strict, so with the default of 30 a 30-character name passes
                // and a 31-character name is reported.
                if (variable.DisplayName.Length > maximumLength)
                {
                    // add the selected error to the list
                    messages.Add(string.Format(Strings.ST_NMG_008_ErrorFormat, variable.DisplayName, maximumLength));
                }
            }

            if (messages.Count > 0)
            {
                return new InspectionResult()
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = string.Format(ruleInstance.RecommendationMessage, maximumLength),
                    Messages = messages,
                };
            }

            return new InspectionResult()
            {
                HasErrors = false
            };
        }

        private static int GetLengthParameter(Rule ruleInstance)
        {
            // Falls back to 30 when the parameter is absent, empty or not an integer. For example,
            // "+25" parses to 25, while "abc" yields 30.
            if (ruleInstance.Parameters.TryGetValue(LengthParameterKey, out var lengthParameter) &&
                !string.IsNullOrEmpty(lengthParameter.Value) && int.TryParse(lengthParameter.Value, out var value))
            {
                return value;
            }

            return DefaultLength;
        }
    }
}
