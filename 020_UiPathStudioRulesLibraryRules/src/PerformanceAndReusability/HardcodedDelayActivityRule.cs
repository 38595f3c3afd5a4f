/*
 * Warns about Delay activities whose Duration is written as a fixed value instead of coming from a
 * variable or argument. Inspect first walks the activity tree from the workflow root with
 * DiscoverDelayActivities, collecting every activity whose type matches Delay into a set. It then
 * passes each one to DelayHasHardcodedDurationValue, together with the project's expression
 * language so the Duration expression is read in the right syntax. Each hardcoded delay yields an
 * activity message naming the workflow and the activity.
 */
using System.Activities.Statements;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Utils;
using UiPath.Studio.Activities.Api.Analyzer.Rules;

namespace UiPath.Studio.RulesLibrary.Rules.PerformanceAndReusability
{
    internal static class HardcodedDelayActivityRule
    {
        private const string RuleId = "ST-PRR-004";
        /// <summary>
        /// Assembly-qualified name of the System.Activities Delay type, compared as a string
        /// against each activity model's Type.
        /// </summary>
        private static string DelayType = typeof(Delay).AssemblyQualifiedName;
        private static string DelayDurationName = "Duration";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(Strings.ST_PRR_004_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_PRR_004_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var delayActivitiesSet = new HashSet<IActivityModel>();

            DiscoverDelayActivities(workflowModel.Root, delayActivitiesSet);

            // Returning here skips building the message list when the workflow contains no Delay
            // at all.
            if (delayActivitiesSet.Count == 0)
            {
                return new InspectionResult
                {
                    HasErrors = false
                };
            }

            var errorMessages = new List<InspectionMessage>();
            // A HashSet gives no ordering guarantee, so the order of the messages need not follow
            // the workflow layout.
            foreach (var delayModel in delayActivitiesSet)
            {
                if (DelayHasHardcodedDurationValue(delayModel, workflowModel.Project.ExpressionLanguage))
                {
                    errorMessages.Add(new ActivityMessage()
                    {
                        Message = string.Format(Strings.ST_PRR_004_ErrorFormat, workflowModel.DisplayName, delayModel.DisplayName),
                        ActivityId = delayModel.Id,
                        ActivityDisplayName = delayModel.DisplayName
                    });
                }
            }

            if (errorMessages.Count > 0)
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = errorMessages
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        private static void DiscoverDelayActivities(IActivityModel activityModel, HashSet<IActivityModel> delaySet)
        {
            if (activityModel == null)
            {
                return;
            }

            // Only Delay models are ever added to the set, so this guard only stops a Delay from
            // being visited twice; other non-null activities are always descended into.
            if (delaySet.Contains(activityModel))
            {
                return;
            }

            if (activityModel.Type.Equals(DelayType))
            {
                delaySet.Add(activityModel);
            }

            foreach (var childActivity in activityModel.Children)
            {
                DiscoverDelayActivities(childActivity, delaySet);
            }
        }

        private static bool DelayHasHardcodedDurationValue(IActivityModel delayModel, string expressionLanguage)
        {
            // A Delay with no argument named Duration is treated as not hardcoded and is not
            // reported.
            var durationArgument = delayModel.Arguments.FirstOrDefault(arg => arg.DisplayName.Equals(DelayDurationName));
            if (durationArgument is null)
            {
                return false;
            }

            // Both the variables in scope at the activity and the workflow's arguments count. A
            // duration such as "waitTime" that refers to either is accepted, while an expression
            // that references none of them, such as a constant time span, is reported.
            var allVariables = delayModel.Context.Variables.Union(delayModel.Context.WorkflowArguments);
            if (!ExpressionsUtils.IsExpressionUsingAnyVariables(durationArgument.DefinedExpression, expressionLanguage, allVariables))
            {
                return true;
            }

            return false;
        }
    }
}
