/*
 * Activity-level rule that reports Try Catch activities with an empty catch handler. A handler
 * counts as empty when it is missing, or when it is a Sequence with no children. Inspect runs on
 * each activity model. A model that is not an ITryCatchModel, or whose Catches is null, passes.
 * Each offending catch adds one plain string message, so a Try Catch with two empty catches gives
 * two identical messages.
 */
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using System.Activities.Statements;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices
{
    internal static class EmptyCatchBlockRule
    {
        private const string RuleId = "ST-DBP-003";
        /// <summary>
        /// Used as a prefix in StartsWith below, not for exact equality.
        /// </summary>
        private static readonly string SequenceType = typeof(Sequence).AssemblyQualifiedName;
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

        internal static Rule<IActivityModel> Get()
        {
            return new Rule<IActivityModel>(name: Strings.ST_DBP_003_Name, id: RuleId, inspector: Inspect)
            {
                RecommendationMessage = Strings.ST_DBP_003_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IActivityModel activityModel, Rule ruleInstance)
        {
            var messages = new List<string>();
            if(activityModel is ITryCatchModel tryCatch && tryCatch.Catches != null)
            {
                foreach(var catchBlock in tryCatch.Catches)
                {
                    var activity = catchBlock.Activity;
                    // Short-circuit order matters: the null check must come first so Type is never
                    // read on a missing handler. A handler that is a single non-Sequence activity
                    // with no children is not flagged.
                    if(activity == null || (activity.Type.StartsWith(SequenceType) && !activity.Children.Any()))
                    {
                        // The message names the Try Catch itself, not the individual catch, which
                        // is why duplicates look alike.
                        messages.Add(string.Format(Strings.ST_DBP_003_ErrorFormat , activityModel.DisplayName));
                    }
                }
            }

            if (messages.Count > 0)
            {
                // Results go into Messages as plain strings, which carry no activity id.
                return new InspectionResult()
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    Messages = messages
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }
    }
}
