/*
 * Flags workflows that have more arguments than a configurable threshold allows. Get registers an
 * ArgumentsCount parameter with a default of 20 and a constraint regex. Inspect reads the
 * instance's value through GetThresholdValue. When the count exceeds it, Inspect reports one
 * message with the relative path, the actual count and the threshold.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices
{
    internal static class HighArgumentsCount
    {
        private const string RuleId = "ST-DBP-002";
        private const string ArgCountKey = "ArgumentsCount";
        /// <summary>
        /// Optional '+' followed by digits; int.TryParse also accepts a leading '+', so a value
        /// such as "+5" parses to 5.
        /// </summary>
        private const string ConstraintRegex = @"[+]?\d+";
        private const int DefaultValue = 20;
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;
        internal static Rule<IWorkflowModel> Get()
        {
            var retVal = new Rule<IWorkflowModel>(name: Strings.ST_DBP_002_Name, id: RuleId,
                                                  inspector: Inspect)
            {
                RecommendationMessage = Strings.ST_DBP_002_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };

            // The key used here must match ArgCountKey in GetThresholdValue, or the user's setting
            // is never found.
            retVal.Parameters.Add(ArgCountKey, new Parameter
            {
                Key = ArgCountKey,
                LocalizedDisplayName = Strings.ST_DBP_002_ArgCountParam,
                DefaultValue = DefaultValue.ToString(),
                ConstraintRegex = ConstraintRegex
            });

            return retVal;
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            int thresholdValue = GetThresholdValue(ruleInstance);

            // The comparison is strict: with the default 20, a workflow with 20 arguments passes
            // and one with 21 is reported. A configured 0 reports any workflow with at least one
            // argument.
            if (workflowModel.Arguments.Count > thresholdValue)
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    Messages = new List<string> { string.Format(Strings.ST_DBP_002_ErrorFormat, workflowModel.RelativePath, workflowModel.Arguments.Count, thresholdValue) },
                    RecommendationMessage = ruleInstance.RecommendationMessage
                };
            }

            return new InspectionResult
            {
                ErrorLevel = TraceLevel.Off,
                HasErrors = false
            };
        }

        private static int GetThresholdValue(Rule ruleInstance)
        {
            // A missing parameter, a null value, or text that does not parse (for example "abc",
            // or a number beyond int range) falls back to 20 rather than failing the rule.
            if (ruleInstance.Parameters.TryGetValue(ArgCountKey, out var parameter) && int.TryParse(parameter.Value, out var retVal))
            {
                return retVal;
            }

            return DefaultValue;
        }
    }
}
