/*
 * Reports If activities nested inside too many other If activities. WalkThrough visits the tree
 * depth-first from the root and records a level for each activity in one dictionary. An If is one
 * level deeper than its parent, and any other activity inherits its parent's level. Inspect then
 * keeps only the If entries and reports those whose level exceeds the Threshold parameter, 3 by
 * default. Parents are recorded before their children, which lets each child look up its parent's
 * level.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.MaintainabilityAndReadability
{
    internal static class NestedIfClausesRule
    {
        const string RuleId = "ST-MRD-007";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        private const string ThresholdParamkey = "Threshold";
        private const int ThresholdDefaultValue = 3;
        private const string ConstraintRegex = @"[+]?\d+";

        internal static Rule<IWorkflowModel> Get()
        {
            var rule = new Rule<IWorkflowModel>(LocalizationResources.Strings.ST_MRD_007_Name, RuleId, Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_MRD_007_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };

            // The threshold default is stored as a string, and input is constrained by
            // ConstraintRegex: an optional plus sign followed by digits.
            rule.Parameters.Add(ThresholdParamkey, new Parameter { Key = ThresholdParamkey, LocalizedDisplayName = LocalizationResources.Strings.Rule_ThresholdParameter, DefaultValue = ThresholdDefaultValue.ToString(), ConstraintRegex = ConstraintRegex });
            return rule;
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var messageList = new List<InspectionMessage>();
            var levelsDictionary = new Dictionary<IActivityModel, int>();

            WalkThrough(workflowModel.Root, levelsDictionary);

            var threshold = ruleInstance.GetParameterValue(ThresholdParamkey, ThresholdDefaultValue);

            // Despite its name, this list holds every If activity with its level. Threshold
            // filtering happens in the loop below.
            var decisionActivitiesWithTooManyClauses = levelsDictionary
                .Where(t => t.Key is IIfElseModel)
                .ToList();

            foreach (var dictionaryKeyValue in decisionActivitiesWithTooManyClauses)
            {
                // The test is strictly greater: with the default 3, an If at level 3 passes, and
                // one at level 4 (the fourth If on its path) is reported.
                if (dictionaryKeyValue.Value > threshold)
                {
                    messageList.Add(new ActivityMessage
                    {
                        Message = string.Format(LocalizationResources.Strings.ST_MRD_007_ErrorFormat, dictionaryKeyValue.Key.DisplayName, threshold, dictionaryKeyValue.Value),
                        ActivityId = dictionaryKeyValue.Key.Id,
                        ActivityDisplayName = dictionaryKeyValue.Key.DisplayName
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

        private static void WalkThrough(IActivityModel? activityModel, Dictionary<IActivityModel, int> levelsDictionary)
        {
            if (activityModel == null)
            {
                return;
            }

            if (activityModel is IIfElseModel ifElseModel)
            {
                // An If whose parent has no recorded level, such as one directly at the top,
                // starts at level 1.
                if (activityModel.Parent != null && levelsDictionary.TryGetValue(activityModel.Parent, out var parentLevel))
                {
                    // Example: If(1) → Sequence(1) → If(2). The Sequence inherited 1 and the inner
                    // If adds one to it. Indexer assignment overwrites on a revisit instead of
                    // throwing as Add would.
                    levelsDictionary[ifElseModel] = parentLevel + 1;
                }
                else
                {
                    levelsDictionary[ifElseModel] = 1;
                }
            }
            else
            {
                // Non-If activities pass the level through unchanged, so Sequences or other
                // wrappers between two Ifs neither reset nor add to the count.
                if (activityModel.Parent != null && levelsDictionary.TryGetValue(activityModel.Parent, out var parentLevel))
                {
                    levelsDictionary[activityModel] = parentLevel;
                }
                else
                {
                    // Activities with no recorded parent, such as the root, start at level 0.
                    levelsDictionary[activityModel] = 0;
                }
            }

            foreach (var childActivity in activityModel.Children)
            {
                WalkThrough(childActivity, levelsDictionary);
            }
        }
    }
}
