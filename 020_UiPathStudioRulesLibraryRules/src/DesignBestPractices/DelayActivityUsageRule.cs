/*
 * Flags Delay activities in the project's main entry-point workflow, but only when the project
 * supports persistence. Inspect checks both conditions before walking the tree. WalkThrough then
 * recurses depth-first from the root. It compares each activity's Type string with the
 * assembly-qualified name of System.Activities.Statements.Delay and adds one ActivityMessage for
 * each match.
 */
using System.Activities.Statements;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using System.Collections.Generic;
using System.Diagnostics;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices
{
    internal static class DelayActivityUsageRule
    {
        private const string RuleId = "ST-DBP-026";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;
        /// <summary>
        /// Computed once per process. The match at the Type check is exact ordinal string equality,
        /// so the model's Type must carry this same full name and assembly text.
        /// </summary>
        private static readonly string DelayActivityType = typeof(Delay).AssemblyQualifiedName;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(name: Strings.ST_DBP_026_Name, id: RuleId, inspector: Inspect)
            {
                RecommendationMessage = Strings.ST_DBP_026_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var inspectionMessages = new List<InspectionMessage>();

            // Only the single EntryPointName is compared here; a workflow listed only among other
            // entry points is not inspected.
            if (workflowModel.Project.SupportsPersistence && workflowModel.RelativePath == workflowModel.Project.EntryPointName)
            {
                WalkThrough(workflowModel.Root, inspectionMessages);
            }

            if (inspectionMessages.Count > 0)
            {
                return new InspectionResult()
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = inspectionMessages
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        private static void WalkThrough(IActivityModel activityModel, List<InspectionMessage> messageList)
        {
            // Guards against a null root as well as null children met during recursion.
            if (activityModel == null)
            {
                return;
            }

            if (activityModel.Type.Equals(DelayActivityType))
            {
                messageList.Add(new ActivityMessage()
                {
                    Message = string.Format(Strings.ST_DBP_026_ErrorFormat),
                    ActivityId = activityModel.GetActivityId(),
                    ActivityDisplayName = activityModel.DisplayName
                });
                // Returning here stops descent, so activities nested under a Delay are not
                // visited.
                return;
            }

            // Any other activity is not reported itself, but all its children are searched.
            foreach (var child in activityModel.Children)
            {
                WalkThrough(child, messageList);
            }
        }
    }
}
