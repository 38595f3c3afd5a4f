/*
 * Reports In arguments of a workflow that have no default value, under a rule that is disabled by
 * default. Get builds the rule descriptor and passes Inspect to it as the callback. Inspect scans
 * the workflow's arguments and collects one workflow message per offending argument. It then
 * returns either a result carrying those messages with the rule instance's error level and
 * recommendation, or a result with no errors.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming
{
    internal static class ArgumentDefaultValueRule
    {
        private const string RuleId = "ST-NMG-012";
        private static string StringType = typeof(string).AssemblyQualifiedName;
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(Strings.ST_NMG_012_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_NMG_012_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel,
                DefaultIsEnabled = false
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var errorMessages = new List<InspectionMessage>();

            foreach (var argument in workflowModel.Arguments)
            {
                // String-typed arguments whose default is exactly the empty string are skipped
                // here. An In string argument with an empty default therefore passes, while an In
                // argument of any other type with the same empty default is still reported by the
                // next check.
                if (!argument.Type.Equals(StringType) || argument.DefaultValue != string.Empty)
                {
                    if (argument.Direction.Equals(ArgumentDirection.In) && string.IsNullOrEmpty(argument.DefaultValue))
                    {
                        errorMessages.Add(new WorkflowMessage()
                        {
                            Message = string.Format(Strings.ST_NMG_012_ErrorFormat, argument.DisplayName),
                            SourceMember = argument,
                            DisplayName = workflowModel.DisplayName
                        });
                    }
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
    }
}
