/*
 * Flags workflow arguments whose display names are longer than a configurable limit. Get registers
 * the rule with a Length parameter that defaults to 30. During inspection, GetLengthParameter
 * reads the configured value and Inspect compares each argument name against it. When any name is
 * too long, Inspect returns warnings plus a recommendation formatted with the limit in use.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming
{
    internal static class ArgumentLengthRule
    {
        private const string RuleId = "ST-NMG-016";
        private const string LengthParameterKey = "Length";
        /// <summary>
        /// Validation pattern attached to the Length parameter: an optional plus sign followed by
        /// digits.
        /// </summary>
        private const string ConstraintRegex = @"[+]?\d+";
        private const int DefaultLength = 30;
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            var rule = new Rule<IWorkflowModel>(Strings.ST_NMG_016_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_NMG_016_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };

            rule.Parameters.Add(LengthParameterKey, new Parameter
            {
                Key = LengthParameterKey,
                LocalizedDisplayName = Strings.ST_NMG_016_ParamLength,
                DefaultValue = DefaultLength.ToString(),
                ConstraintRegex = ConstraintRegex
            });

            return rule;
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var lengthParameter = GetLengthParameter(ruleInstance);

            var errorMessages = new List<InspectionMessage>();
            foreach (var argument in workflowModel.Arguments)
            {
                // The comparison is strict: with the default limit of 30, a 30-character name
                // passes and a 31-character name is reported.
                if (argument.DisplayName.Length > lengthParameter)
                {
                    errorMessages.Add(new WorkflowMessage()
                    {
                        Message = string.Format(Strings.ST_NMG_016_ErrorFormat, argument.DisplayName),
                        SourceMember = argument,
                        DisplayName = workflowModel.DisplayName
                    });
                }
            }

            if (errorMessages.Count > 0)
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = string.Format(ruleInstance.RecommendationMessage, lengthParameter),
                    InspectionMessages = errorMessages
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        private static int GetLengthParameter(Rule ruleInstance)
        {
            const int parameterDefaultValue = DefaultLength;

            // Falls back to the default of 30 when the parameter is missing, empty or not a valid
            // int. For example, "abc" yields 30, while "+25" parses to 25 because int.TryParse
            // accepts a leading sign.
            var parameterIsAvailable = ruleInstance.Parameters.TryGetValue(LengthParameterKey, out var lengthParameter);
            if (parameterIsAvailable &&
                !string.IsNullOrEmpty(lengthParameter.Value) &&
                int.TryParse(lengthParameter.Value, out var value))
            {
                return value;
            }

            return parameterDefaultValue;
        }
    }
}
