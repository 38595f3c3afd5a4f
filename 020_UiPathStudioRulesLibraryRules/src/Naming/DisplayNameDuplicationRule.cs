/*
 * Flags display names that repeat within one workflow. Inspect walks the tree from the workflow
 * root and builds a dictionary that maps each non-empty display name to the nearest element ID of
 * every element carrying it. It then reports each name whose count exceeds the configurable
 * Threshold. WalkWorkflow and UpdateNamesList fill a dictionary and visited set that Inspect
 * creates fresh on every run. Flow steps, root or container activities, excluded activities and
 * the empty Else block of an If are left out of the count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Activities.Presentation.Common.Constants;
using UiPath.Shared.TypeHelpers;
using UiPath.Studio.Activities.Api.Analyzer;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Naming;

internal static class DisplayNameDuplicationRule
{
    private const string RuleId = "ST-NMG-004";
    private const string ThresholdParamKey = "Threshold";
    private const string ConstraintRegex = @"[+]?\d+";
    private const int ThresholdDefaultValue = 1;
    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    /// <summary>
    /// The api instance is captured in the inspection closure so that UpdateNamesList can check
    /// per-activity exclusions for this rule's ID.
    /// </summary>
    internal static Rule<IWorkflowModel> Get(IAnalyzerConfigurationService api)
    {
        var rule = new Rule<IWorkflowModel>(
            Strings.ST_NMG_004_Name,
            RuleId,
            (wm, rule) => Inspect(wm, rule, api))
        {
            RecommendationMessage = Strings.ST_NMG_004_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel
        };

        rule.Parameters.Add(ThresholdParamKey, new Parameter
        {
            Key = ThresholdParamKey,
            LocalizedDisplayName = Strings.Rule_ThresholdParameter,
            DefaultValue = ThresholdDefaultValue.ToString(),
            ConstraintRegex = ConstraintRegex
        });

        return rule;
    }

    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance, IAnalyzerConfigurationService api)
    {
        var inspectionMessages = new List<InspectionMessage>();
        var visited = new HashSet<IWorkflowElement>();
        var namesDictionary = new Dictionary<string, List<string>>();

        WalkWorkflow(workflowModel.Root, namesDictionary, visited, api);

        // A name is reported only when strictly more elements carry it than the threshold. With
        // the default 1, two elements named "Assign" give 2 > 1 and one message, while a single
        // one gives none.
        var threshold = ruleInstance.GetParameterValue<int>(ThresholdParamKey, ThresholdDefaultValue);
        foreach (var nameActivityNames in namesDictionary)
        {
            if (nameActivityNames.Value.Count > threshold)
            {
                // One message is produced per repeated name, not per element; it points at the
                // first ID recorded, which belongs to the first bearer met in depth-first walk
                // order.
                inspectionMessages.Add(new ActivityMessage
                {
                    Message = string.Format(Strings.ST_NMG_004_ErrorFormat, nameActivityNames.Key, threshold, nameActivityNames.Value.Count),
                    ActivityId = nameActivityNames.Value.FirstOrDefault()
                });
            }
        }

        return inspectionMessages.Count > 0
            ? new InspectionResult
            {
                HasErrors = true,
                ErrorLevel = ruleInstance.ErrorLevel,
                RecommendationMessage = ruleInstance.RecommendationMessage,
                InspectionMessages = inspectionMessages,
            }
            : new InspectionResult { HasErrors = false };
    }

    private static void WalkWorkflow(
        IWorkflowElement currentModel,
        Dictionary<string, List<string>> names,
        HashSet<IWorkflowElement> visited,
        IAnalyzerConfigurationService api)
    {
        // The visited set makes an element that is reachable along more than one path contribute
        // its name only once.
        if (currentModel == null || visited.Contains(currentModel))
        {
            return;
        }

        visited.Add(currentModel);

        // Flow steps and root or container activities are not counted themselves, but the walk
        // below still descends into their children.
        if (!KnownActivityTypeNameUtils.IsKnownFlowStepFullName(!string.IsNullOrEmpty(currentModel.Type) ? TypeHelper.GetTypeName(currentModel.Type) : null) &&
            currentModel is not IActivityModel { IsRootOrActivityContainer: true })
        {
            UpdateNamesList(currentModel, names, api);
        }

        foreach (var child in GetWalktroughChildren(currentModel))
        {
            WalkWorkflow(child, names, visited, api);
        }
    }

    private static IEnumerable<IWorkflowElement> GetWalktroughChildren(IWorkflowElement activityModel)
    {
        // When an If has an empty Else block, that block is not walked, so it adds no name to the
        // count.
        if (activityModel is IIfElseModel ifElseModel && ifElseModel.HasEmptyElseBlock())
        {
            return activityModel.GetChildren().Except([ifElseModel.ElseBlock]);
        }

        return activityModel.GetChildren();
    }

    private static void UpdateNamesList(IWorkflowElement currentModel, Dictionary<string, List<string>> names, IAnalyzerConfigurationService api)
    {
        if (string.IsNullOrEmpty(currentModel.DisplayName))
        {
            return;
        }

        if (currentModel is IActivityModel activityModel && api.IsExcluded(activityModel, RuleId))
        {
            return;
        }

        var activityId = GetNearestId(currentModel);
        // Keys use the default ordinal comparer, so names that differ only in case, such as
        // "Assign" and "assign", are counted separately.
        if (!names.TryGetValue(currentModel.DisplayName, out var activityIds))
        {
            names.Add(currentModel.DisplayName, [activityId]);
            return;
        }

        activityIds.Add(activityId);
    }

    /// <summary>
    /// Climbs ImmediateParent until it finds an element with an ID. If the element and all its
    /// ancestors lack one, the result is null, and that null is what gets stored.
    /// </summary>
    private static string GetNearestId(IWorkflowElement workflowElement) =>
        workflowElement.Id == null && workflowElement.ImmediateParent != null
            ? GetNearestId(workflowElement.ImmediateParent)
            : workflowElement.Id;
}
