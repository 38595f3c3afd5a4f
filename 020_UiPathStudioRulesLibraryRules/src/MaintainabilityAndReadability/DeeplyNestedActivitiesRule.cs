/*
 * Reports every activity whose subtree is nested more than a configurable number of levels deep.
 * Get registers the rule with a Threshold parameter defaulting to 7. Inspect first walks the whole
 * tree with WalkThrough, storing the depth that GetMaxNestedLevel computes for each activity. It
 * then reads the threshold and emits one message for each stored activity whose depth exceeds it.
 * Each stored depth measures the deepest path below that activity, so every ancestor along an
 * over-deep path is reported, not only the innermost activity.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.MaintainabilityAndReadability
{
    internal static class DeeplyNestedActivitiesRule
    {
        const string RuleId = "ST-MRD-009";

        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;
        
        private const string ThresholdParamkey = "Threshold";
        
        private const int ThresholdDefaultValue = 7;
       
        /// <summary>
        /// Accepts an optional plus sign followed by digits as the threshold text.
        /// </summary>
        private const string ConstraintRegex = @"[+]?\d+";


        internal static Rule<IWorkflowModel> Get()
        {
            var rule = new Rule<IWorkflowModel>(LocalizationResources.Strings.ST_MRD_009_Name, RuleId, Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_MRD_009_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };

            rule.Parameters.Add(ThresholdParamkey,
                new Parameter { Key = ThresholdParamkey, LocalizedDisplayName = LocalizationResources.Strings.Rule_ThresholdParameter, DefaultValue = ThresholdDefaultValue.ToString(), ConstraintRegex = ConstraintRegex });
      
            return rule;
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var messageList = new List<InspectionMessage>();
            var nestedDepthDictionary = new Dictionary<IActivityModel, int>();

            WalkThrough(workflowModel.Root, nestedDepthDictionary);

            // The threshold is read after the walk. It does not affect traversal, only which
            // stored depths get reported.
            var threshold = ruleInstance.GetParameterValue(ThresholdParamkey, ThresholdDefaultValue);

            foreach (var nestedActivityDepth in nestedDepthDictionary)
            {
                // The test is strictly greater: with the default 7, a depth of exactly 7 passes
                // and a depth of 8 is reported.
                if (nestedActivityDepth.Value > threshold)
                {
                    messageList.Add(new ActivityMessage
                    {
                        Message = string.Format(LocalizationResources.Strings.ST_MRD_009_ErrorFormat, nestedActivityDepth.Key.DisplayName, threshold, nestedActivityDepth.Value),
                        ActivityId = nestedActivityDepth.Key.Id,
                        ActivityDisplayName = nestedActivityDepth.Key.DisplayName
                    });
                }
            }

            if (messageList.Count > 0)
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = messageList
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }


        private static void WalkThrough(IActivityModel activityModel, Dictionary<IActivityModel, int> dictionary)
        {
            if (activityModel == null)
            {
                return;
            }

            // An activity reached twice is measured once; without this check the Add below would
            // throw on the duplicate key.
            if (dictionary.ContainsKey(activityModel))
            {
                return;
            }

            // The depth is recomputed from scratch for each activity, so the subtree under every
            // node is traversed again for each of its ancestors.
            dictionary.Add(activityModel, GetMaxNestedLevel(activityModel));

            foreach (var childActivity in activityModel.Children)
            {
                WalkThrough(childActivity, dictionary);
            }
        }

        private static int GetMaxNestedLevel(IActivityModel activityModel)
        {
            // Root and container activities add no level; every other activity adds one. Example:
            // Root → A → B → C, with none of A, B or C a container, gives C 1, B 2, A 3 and Root
            // 3.
            var nestedLevelIncrement = activityModel.IsRootOrActivityContainer ? 0 : 1;
            // A leaf returns only its own increment. This also keeps Max from running on an empty
            // sequence, where it would throw.
            if (!activityModel.Children.Any())
            {
                return nestedLevelIncrement;
            }

            return activityModel.Children.Select(t => GetMaxNestedLevel(t)).Max() +
                   nestedLevelIncrement;
        }
    }
}
