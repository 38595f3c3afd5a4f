/*
 * Reports local variables whose names equal one of the workflow's argument names. Inspect returns
 * no error at once for a workflow without arguments. Otherwise it gathers the argument display
 * names into a set. GetInspectionMessages then walks the variable containers from the root, lazily
 * yielding one message per clashing variable. The messages are materialized with ToList before
 * counting, so the walk runs once.
 */
#nullable enable
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Naming
{
    internal static class VariableOverridesArgumentRule
    {
        private static string RuleId = "ST-NMG-006";

        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            if (workflowModel.Arguments.Count == 0)
            {
                return new InspectionResult
                {
                    HasErrors = false
                };
            }

            // ToHashSet uses the default string comparer, so matching is ordinal and
            // case-sensitive: a variable "input" does not clash with an argument "Input".
            // Duplicate argument names collapse to one entry.
            var argumentNames = workflowModel.Arguments.Select(a => a.DisplayName).ToHashSet();
            var inspectionMessages = GetInspectionMessages(workflowModel.Root, argumentNames).ToList();

            if (inspectionMessages.Count > 0)
            {
                return new InspectionResult
                {
                    HasErrors = true,
                    InspectionMessages = inspectionMessages,
                    ErrorLevel = ruleInstance.ErrorLevel,
                    RecommendationMessage = ruleInstance.RecommendationMessage
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(LocalizationResources.Strings.ST_NMG_006_Name, RuleId, Inspect)
            {
                RecommendationMessage = LocalizationResources.Strings.ST_NMG_006_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel,
            };
        }

        private static IEnumerable<InspectionMessage> GetInspectionMessages(IVariableContainer? activity, HashSet<string> argumentNames)
        {
            if (activity == null)
            {
                yield break;
            }

            // A container with a null or empty display name ends this branch. Neither its own
            // variables nor any container nested below it are checked.
            if (string.IsNullOrEmpty(activity.DisplayName))
            {
                yield break;
            }

            foreach (var variableModel in activity.Variables)
            {
                if (argumentNames.Contains(variableModel.DisplayName))
                {
                    // Each clash produces its own message. The message is attached to the
                    // container that declares the variable and carries the variable as
                    // SourceMember.
                    yield return new ActivityMessage
                    {
                        ActivityId = activity.Id,
                        ActivityDisplayName = activity.DisplayName,
                        SourceMember = variableModel,
                        Message = string.Format(string.Format(LocalizationResources.Strings.ST_NMG_006_ErrorFormat, variableModel.DisplayName))
                    };
                }
            }

            // Recursion goes through GetChildVariableContainers, so only the containers it returns
            // are inspected. Their messages are yielded in order after the current container's own
            // messages.
            foreach (var inspectionMessage in activity.GetChildVariableContainers().SelectMany(childVariableContainer => GetInspectionMessages(childVariableContainer, argumentNames)))
            {
                yield return inspectionMessage;
            }
        }
    }
}
