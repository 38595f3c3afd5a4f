/*
 * Builds a workflow-level rule that scans each activity's annotation text for lines beginning with
 * a fixed prefix and reports each such line as its own message. Get wires Inspect in as the
 * inspector. Inspect starts a recursive depth-first walk from the workflow root, and that walk
 * appends into one shared message list. Whether the result has errors depends only on whether that
 * list ends up non-empty.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.ProjectMigration
{
    internal static class PostMigrationActionRequiredRule
    {
        private const string RuleId = "ST-AMG-001";
        /// <summary>
        /// The trailing colon and space belong to the prefix, so a trimmed line must contain them
        /// exactly; for example "[PostMigration Action Required]: Check selectors" yields the
        /// message "Check selectors".
        /// </summary>
        private const string AnnotationPrefix = "[PostMigration Action Required]: ";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(
                name: LocalizationResources.Strings.ST_AMG_001_Name,
                id: RuleId,
                inspector: Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_AMG_001_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var messages = new List<InspectionMessage>();
            Walkthrough(workflowModel.Root, messages);
            // The error level and recommendation come from the rule instance rather than the
            // constants, so a configured level is used. With no matches only HasErrors is set.
            if (messages.Count > 0)
            {
                return new InspectionResult
                {
                    HasErrors = true,
                    ErrorLevel = ruleInstance.ErrorLevel,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = messages
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        private static void Walkthrough(IActivityModel activityModel, List<InspectionMessage> messages)
        {
            if (activityModel == null)
            {
                return;
            }

            var annotationText = activityModel.AnnotationText;
            if (!string.IsNullOrEmpty(annotationText))
            {
                // Splitting on '\n' alone leaves a trailing '\r' on Windows line endings, and Trim
                // removes it. Trim also strips leading whitespace, so indented prefix lines still
                // match.
                var lines = annotationText.Split('\n')
                    .Select(l => l.Trim())
                    .Where(l => l.StartsWith(AnnotationPrefix));
                foreach (var messageLine in lines)
                {
                    var message = messageLine.Substring(AnnotationPrefix.Length).Trim();
                    messages.Add(new ActivityMessage
                    {
                        ActivityDisplayName = activityModel.DisplayName,
                        ActivityId = activityModel.GetActivityId(),
                        Message = string.Format(LocalizationResources.Strings.ST_AMG_001_ErrorFormat, activityModel.DisplayName, message)
                    });
                }
            }
            // Children are visited after the node's own annotation, so messages come out in
            // pre-order; a null child simply returns at the guard above.
            foreach (var activity in activityModel.Children)
            {
                Walkthrough(activity, messages);
            }
        }
    }
}
