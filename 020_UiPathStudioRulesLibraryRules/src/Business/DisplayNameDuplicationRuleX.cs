/*
 * Builds a workflow-level rule, limited to the business-rule scope, that reports display names
 * used by more than one node in the workflow. Inspect walks the tree from the root through
 * WalkWorkflow, which recurses into every child and hands qualifying nodes to CheckCurrentNode.
 * Both helpers share two sets: names seen so far and names seen again. Each repeated name yields
 * exactly one error message, however many times it recurs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Business;

internal static class DisplayNameDuplicationRuleX
{
    private const string RuleId = "ST-NMG-019";

    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    internal static Rule<IWorkflowModel> Get()
    {
        return new Rule<IWorkflowModel>(Strings.ST_NMG_019_Name, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_NMG_019_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes = new List<string>
            {
                BusinessRuleAnalysisScope.BusinessRule,
            },
        };
    }

    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
    {
        var alreadyUsedNames = new HashSet<string>();
        var duplicateNames = new HashSet<string>();

        WalkWorkflow(workflowModel.Root, alreadyUsedNames, duplicateNames);

        var errorMessages = duplicateNames.Select(duplicateName => string.Format(Strings.ST_NMG_019_ErrorFormat, duplicateName)).ToList();

        return Helpers.ComputeInspectionResult(ruleInstance, errorMessages);
    }

    private static void WalkWorkflow(IWorkflowElement currentNode, HashSet<string> alreadyUsedNames, HashSet<string> duplicateNames)
    {
        if (currentNode == null)
        {
            return;
        }

        // Non-activity elements are always name-checked; activities are checked only when their
        // Type is set and they are not sequences. Children are visited either way.
        if (currentNode is not IActivityModel activity || (activity.Type != null && !activity.IsSequence()))
        {
            CheckCurrentNode(currentNode, alreadyUsedNames, duplicateNames);
        }

        foreach (var childNode in currentNode.GetChildren())
        {
            WalkWorkflow(childNode, alreadyUsedNames, duplicateNames);
        }
    }

    private static void CheckCurrentNode(IInspectionObject currentNode, HashSet<string> alreadyUsedNames, HashSet<string> duplicateNames)
    {
        // Null or empty names are ignored, so unnamed nodes never count as duplicates.
        if (string.IsNullOrEmpty(currentNode.DisplayName))
        {
            return;
        }

        var currentNodeName = currentNode.DisplayName;

        // Example: names A, B, A, A leave used = {A, B} and duplicates = {A}, giving one message.
        if (alreadyUsedNames.Contains(currentNodeName))
        {
            duplicateNames.Add(currentNodeName);
        }
        else
        {
            alreadyUsedNames.Add(currentNodeName);
        }
    }
}
