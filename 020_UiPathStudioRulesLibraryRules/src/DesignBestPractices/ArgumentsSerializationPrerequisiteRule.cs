/*
 * Builds a workflow-level rule that reports arguments that cannot be serialized when the
 * workflow's activity tree uses persistence. Get registers Inspect as the rule's inspector.
 * Inspect first asks the CheckPersistanceRecursive extension on the root whether persistence is
 * present and which property caused it. If it is, Inspect adds one WorkflowMessage for each
 * argument whose IsSerializable result is NotSerializable.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices
{
    internal static class ArgumentsSerializationPrerequisiteRule
    {
        private const string RuleId = "ST-DBP-028";
        private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

        internal static Rule<IWorkflowModel> Get()
        {
            return new Rule<IWorkflowModel>(name: Strings.ST_DBP_028_Name, id: RuleId, inspector: Inspect)
            {
                RecommendationMessage = Strings.ST_DBP_028_Recommendation,
                DefaultErrorLevel = DefaultErrorLevel
            };
        }

        private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
        {
            var inspectionMessages = new List<InspectionMessage>();

            // A workflow with no arguments has nothing to check, and a null root leaves no tree to
            // search for persistence, so both cases pass at once.
            if (workflowModel.Arguments.Count == 0 || workflowModel.Root == null)
            {
                return new InspectionResult
                {
                    HasErrors = false
                };
            }

            // The returned property is passed as the third format argument, so the message shows
            // the user what made serialization necessary.
            var (persistenceFound, persistenceProperty) = workflowModel.Root.CheckPersistanceRecursive();

            if (persistenceFound)
            {
                foreach (var argumentModel in workflowModel.Arguments)
                {
                    var serializationResult = argumentModel.IsSerializable();
                    // Only NotSerializable is reported; every other IsSerializableResult value
                    // passes.
                    if (serializationResult == IsSerializableResult.NotSerializable)
                    {
                        inspectionMessages.Add(new WorkflowMessage()
                        {
                            Message = string.Format(Strings.ST_DBP_028_ErrorFormat, argumentModel?.DisplayName, workflowModel.DisplayName, persistenceProperty),
                            DisplayName = workflowModel.DisplayName
                        });
                    }
                }
            }

            // The list stays empty when no persistence was found, so that case also falls through
            // to the no-error result.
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
    }
}
