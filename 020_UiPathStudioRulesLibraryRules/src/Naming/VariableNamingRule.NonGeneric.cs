/*
 * Builds a Studio analyzer rule that checks each variable's display name against a configurable
 * regular expression. The default pattern accepts one or more letters followed by optional
 * trailing digits. Get registers Inspect as the callback and adds a "Regex" parameter. Inspect
 * builds the pattern once per call, writes a message naming each variable that does not match and,
 * if any exist, returns a failing result.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming
{
    internal static class VariableNamingRule
    {
        private const string RuleId = "ST-NMG-001";
        private const string RegexKey = "Regex";
        private const string DefaultRegex = "^([A-Z]|[a-z])+([0-9])*$";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;
        internal static Rule<IActivityModel> Get()
        {
            var rule = new Rule<IActivityModel>(
                Strings.ST_NMG_001_Name,
                RuleId,
                Inspect)
            {
                RecommendationMessage = Strings.ST_NMG_001_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel,
            };
            rule.Parameters.Add(RegexKey, new Parameter()
            {
                Key = RegexKey,
                LocalizedDisplayName = Strings.ST_NMG_001_RegexParam,
                DefaultValue = DefaultRegex
            });
            return rule;
        }

        private static InspectionResult Inspect(IActivityModel activityModel, Rule ruleInstance)
        {
            // A null parameter value falls back to the default pattern.
            var regex = ruleInstance.Parameters[RegexKey]?.Value ?? DefaultRegex;
            // An invalid pattern makes the Regex constructor throw an ArgumentException, so no
            // variables are checked.
            var convention = new Regex(regex);
            var messages = new List<string>();
            foreach (var item in activityModel.Variables)
            {
                // With the default pattern, "invoiceTotal2" matches. "invoice_total" fails because
                // of the underscore, "2total" fails because a digit comes first, and "total2a"
                // fails because a letter follows a digit.
                if (!convention.IsMatch(item.DisplayName))
                {
                    // Add a String if the variable does not match the naming convention
                    messages.Add(string.Format(Strings.ST_NMG_001_ErrorFormat, item.DisplayName, regex));
                }
            }

            if (messages.Count > 0)
            {
                return new InspectionResult()
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    Messages = messages,
                };
            }

            return new InspectionResult()
            {
                HasErrors = false
            };
        }
    }
}
