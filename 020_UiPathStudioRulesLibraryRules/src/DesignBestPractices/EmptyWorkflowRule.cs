/*
 * Reports a workflow whose Root is null, and by default this is only a warning. Inspect returns a
 * single InspectionMessage naming the workflow. Any non-null root passes, however few children it
 * has.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices
{
    internal static class EmptyWorkflowRule
    {
        private const string RuleId = "ST-DBP-023";
        /// <summary>
        /// Warning rather than Error; the level actually reported comes from
        /// ruleInstance.ErrorLevel, so a user setting overrides this default.
        /// </summary>
        private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(name: Strings.ST_DBP_023_Name, id: RuleId, inspector: Inspect)
            {
                RecommendationMessage = Strings.ST_DBP_023_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            if (workflowModel.Root == null)
            {
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    InspectionMessages = new List<InspectionMessage> { new InspectionMessage
                        {
                            // A base InspectionMessage is used instead of an ActivityMessage
                            // because there is no activity to point at.
                            Message = string.Format(Strings.ST_DBP_023_ErrorFormat, workflowModel.DisplayName),
                        }
                    }
                };
            }

            return new InspectionResult
            {
                HasErrors = false
            };
        }
    }
}
