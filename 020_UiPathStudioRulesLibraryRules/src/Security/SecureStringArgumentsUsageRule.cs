/*
 * Reports every workflow argument whose type string equals the assembly-qualified name of
 * SecureString. Get builds the rule and passes Inspect as its check. Inspect scans the workflow's
 * arguments and adds one message per match. It returns a failing result only if at least one
 * argument matched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Security
{
    internal static class SecureStringArgumentsUsageRule
    {
        private const string RuleId = "ST-SEC-007";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

        /// <summary>
        /// Argument types are compared to this by plain string equality, so only a type written in
        /// this full assembly-qualified form matches, not a short name such as
        /// System.Security.SecureString.
        /// </summary>
        private static string SecureStringType = typeof(SecureString).AssemblyQualifiedName;

        internal static Rule<IWorkflowModel> Get()
        {
            // DefaultErrorLevel is the rule's default only; Inspect takes the level it reports
            // from ruleInstance.ErrorLevel.
            return new Rule<IWorkflowModel>(Strings.ST_SEC_007_Name, RuleId, Inspect)
            {
                RecommendationMessage = Strings.ST_SEC_007_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var inspectionMessage = new List<InspectionMessage>();
            foreach (var argument in workflowModel.Arguments)
            {
                if (argument.Type == SecureStringType)
                {
                    inspectionMessage.Add(
                        new WorkflowMessage
                        {
                            SourceMember = argument,
                            Message = string.Format(Strings.ST_SEC_007_ArgumentErrorFormat, argument.DisplayName),
                            DisplayName = workflowModel.DisplayName
                        });
                }
            }
            // With no match the result has only HasErrors = false, with no level, messages or
            // recommendation.
            if (inspectionMessage.Count > 0)
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = inspectionMessage,
                };
            }
            else
            {
                return new InspectionResult
                {
                    HasErrors = false
                };
            }
        }
    }
}
