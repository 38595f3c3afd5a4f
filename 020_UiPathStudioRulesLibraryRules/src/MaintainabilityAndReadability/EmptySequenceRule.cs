/*
 * Reports every sequence in a workflow that has no child activities. Inspect walks the tree from
 * the root with Walkthrough, which adds one message per empty sequence to a shared list. Inspect
 * returns a result with errors only if that list is non-empty. GetWalktroughChildren decides which
 * children the walk descends into, leaving out an if-else's else block when HasEmptyElseBlock
 * reports it empty.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.MaintainabilityAndReadability
{
    internal static class EmptySequenceRule
    {
        const string RuleId = "ST-MRD-008";

        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(LocalizationResources.Strings.ST_MRD_008_Name, RuleId, Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_MRD_008_Recommendation,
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

        private static void Walkthrough(IActivityModel activityModel, List<InspectionMessage> messageList)
        {
            if (activityModel == null)
            {
                return;
            }

            // Root and container activities are never reported, even when empty. A null Children
            // list counts as empty, just like a zero-length one.
            if (!activityModel.IsRootOrActivityContainer &&
                activityModel.IsSequence() &&
                DoesNotHaveChildren(activityModel))
            {
                messageList.Add(new ActivityMessage
                {
                    Message = string.Format(LocalizationResources.Strings.ST_MRD_008_ErrorFormat, activityModel.DisplayName),
                    ActivityId = activityModel.Id,
                    ActivityDisplayName = activityModel.DisplayName
                });
            }

            // The recursion is depth-first, so messages appear in tree order, each parent before
            // its descendants.
            foreach (var child in GetWalktroughChildren(activityModel))
            {
                Walkthrough(child, messageList);
            }
        }

        private static bool DoesNotHaveChildren(IActivityModel activityModel)
        {
            return activityModel.Children == null || activityModel.Children.Count == 0;
        }

        private static IEnumerable<IActivityModel> GetWalktroughChildren(IActivityModel activityModel)
        {
            // An empty else block is left out of the walk, so it is not reported as an empty
            // sequence from here. The then branch and the other children are still visited.
            if (activityModel is IIfElseModel ifElseModel && ifElseModel.HasEmptyElseBlock())
            {
                // Except compares with default equality and yields distinct elements, so duplicate
                // child references are also dropped from the returned sequence.
                return activityModel.Children.Except(new IActivityModel?[1] { ifElseModel.ElseBlock });
            }

            return activityModel.Children;
        }
    }
}
