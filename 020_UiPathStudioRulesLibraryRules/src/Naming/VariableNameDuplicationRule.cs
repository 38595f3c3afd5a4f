/*
 * Finds variable names declared more than once anywhere in a workflow, across nested scopes.
 * WalkWorkflow descends from the root through child variable containers and groups every variable
 * under its display name, together with the ID of the container that declares it. Inspect then
 * emits a message for every occurrence of each name seen more than once, so each duplicate can be
 * located on its own.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming;

internal static class VariableNameDuplicationRule
{
    private const string RuleId = "ST-NMG-005";
    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    internal static Rule<IWorkflowModel> Get()
    {
        return new Rule<IWorkflowModel>(
            Strings.ST_NMG_005_Name,
            RuleId,
            Inspect)
        {
            RecommendationMessage = Strings.ST_NMG_005_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel
        };
    }

    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
    {
        var inspectionMessages = new List<InspectionMessage>();
        var variablesByName = new Dictionary<string, List<(string, IMemberModel)>>();
        WalkWorkflow(workflowModel.Root, variablesByName);

        // For example, "count" declared in two sequences forms one group of two and therefore two
        // messages. Both share the same text, and each carries its own container ID and variable.
        foreach (var kv in variablesByName.Where(kv => kv.Value.Count > 1))
        {
            var error = string.Format(Strings.ST_NMG_005_ErrorFormat, kv.Key);
            foreach (var (activityId, variable) in kv.Value)
            {
                inspectionMessages.Add(new ActivityMessage
                {
                    Message = error,
                    ActivityId = activityId,
                    SourceMember = variable,
                });
            }
        }

        return inspectionMessages.Count > 0
            ? new InspectionResult
            {
                HasErrors = true,
                InspectionMessages = inspectionMessages,
                ErrorLevel = ruleInstance.ErrorLevel,
                RecommendationMessage = ruleInstance.RecommendationMessage,
            }
            : new InspectionResult { HasErrors = false };
    }

    private static void WalkWorkflow(
        IVariableContainer currentModel,
        Dictionary<string, List<(string, IMemberModel)>> variablesByName)
    {
        // A container with no display name stops the walk at that point, so neither its variables
        // nor those of anything beneath it are counted.
        if (currentModel == null || string.IsNullOrEmpty(currentModel.DisplayName))
        {
            return;
        }

        foreach (var variable in currentModel.Variables)
        {
            // Grouping uses the default ordinal string comparer, so "Count" and "count" are
            // different names. Two variables with the same name in one container also count as a
            // duplicate.
            if (!variablesByName.TryGetValue(variable.DisplayName, out var variables))
            {
                variables = [];
                variablesByName.Add(variable.DisplayName, variables);
            }

            variables.Add((currentModel.Id, variable));
        }

        foreach (var child in currentModel.GetChildVariableContainers())
        {
            WalkWorkflow(child, variablesByName);
        }
    }
}
