/*
 * Reports a sequence that is the only child of another sequence. Inspect walks the tree from the
 * root with Walkthrough. At every activity, Walkthrough asks DetectRedundantSequence for a
 * redundant child and appends a message naming it when one is found. The result carries errors
 * only when at least one message was collected.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.MaintainabilityAndReadability
{
    internal static class RedundantSequencesRule
    {
        const string RuleId = "ST-MRD-005";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(LocalizationResources.Strings.ST_MRD_005_Name, RuleId, Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_MRD_005_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var messageList = new List<InspectionMessage>();

            Walkthrough(workflowModel.Root, messageList);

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

        private static void Walkthrough(IActivityModel? activityModel, List<InspectionMessage> messageList)
        {
            if (activityModel == null)
            {
                return;
            }

            // The message names the inner (child) sequence, not the activity currently being
            // visited.
            var redundantSequenceActivity = DetectRedundantSequence(activityModel);
            if (redundantSequenceActivity != null)
            {
                messageList.Add(new ActivityMessage
                {
                    Message = string.Format(LocalizationResources.Strings.ST_MRD_005_ErrorFormat, redundantSequenceActivity.DisplayName),
                    ActivityId = redundantSequenceActivity.Id,
                    ActivityDisplayName = redundantSequenceActivity.DisplayName
                });
            }

            // The walk still descends into the reported child. A chain of three sequences, each
            // with a single child, therefore reports both the middle and the innermost one.
            foreach (var child in activityModel.Children)
            {
                Walkthrough(child, messageList);
            }
        }

        /// <summary>
        /// Return the redundant Sequence
        /// </summary>
        private static IActivityModel? DetectRedundantSequence(IActivityModel activityModel)
        {
            // if the activity model is not a sequence or does not have children then it can not contain a redundant sequence
            if (!activityModel.IsSequence() || activityModel.Children == null)
            {
                return null;
            }

            // if the sequence has a single child and that child is a sequence, the child is reported as redundant
            if (activityModel.Children.Count.Equals(1) && activityModel.Children.First().IsSequence())
            {
                // Only an exact count of one qualifies: a sequence with one sequence child plus
                // any other activity is not flagged.
                return activityModel.Children.First();
            }

            // An only child that is not a sequence is not reported, and neither is a sequence with
            // two or more children.
            return null;
        }

    }
}
