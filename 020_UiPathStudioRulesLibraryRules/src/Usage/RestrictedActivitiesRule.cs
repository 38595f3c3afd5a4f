/*
 * Builds the workflow rule ST-USG-026, which has a prohibited-activities parameter and an
 * allowed-activities parameter, both defaulting to an empty string. Execute walks the activity
 * tree depth-first from the workflow root and hands each node to a RestrictedActivitiesProcessor.
 * The processor collects a message for each offending activity, and Execute reports errors when
 * any were collected. Visited nodes go into one static set shared by every walk.
 */
using System;
using System.Collections.Generic;
using HashSet = System.Collections.Generic.HashSet<UiPath.Studio.Analyzer.Models.IActivityModel>;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils;
using UiPath.Studio.Shared;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

internal static partial class RestrictedActivitiesRule
{
    private const string RuleId = "ST-USG-026";
    private const string ProhibitedArgumentKey = "ProhibitedActivities";
    private const string AllowedArgumentKey = "AllowedActivities";
    private const char ActivityNameSeparator = ',';
    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;
    /// <summary>
    /// Static, so it is shared by all calls of WalkWorkflow on every workflow. A model object
    /// already in the set is skipped on any later walk that reaches it.
    /// </summary>
    private static readonly HashSet _visitedActivities = new();

    internal static global::UiPath.Studio.Activities.Api.Analyzer.Rules.Rule<IWorkflowModel> Get() =>
        new(Strings.ST_USG_026_NewName, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_USG_026_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes = new List<string>
            {
                nameof(RuleScopes.BusinessRule),
                nameof(RuleScopes.DevelopmentRule)
            },
            Parameters =
            {
                {
                    ProhibitedArgumentKey,
                    new Parameter
                    {
                        Key = ProhibitedArgumentKey,
                        LocalizedDisplayName = Strings.ST_USG_026_ProhibitedActivitiesParameterName,
                        DefaultValue = string.Empty
                    }
                },
                {
                    AllowedArgumentKey,
                    new Parameter
                    {
                        Key = AllowedArgumentKey,
                        LocalizedDisplayName = Strings.ST_USG_026_AllowedActivitiesParameterName,
                        DefaultValue = string.Empty
                    }
                }
            }
        };

    /// <summary>
    /// The walk finishes before the count is read, so RuleBreakingActivities already holds every
    /// message. That same list is then handed over as the inspection messages.
    /// </summary>
    private static InspectionResult Execute(IWorkflowModel workflowModel, global::UiPath.Studio.Activities.Api.Analyzer.Rules.Rule ruleInstance, RestrictedActivitiesProcessor executor)
    {
        WalkWorkflow(workflowModel.Root, executor);

        if (executor.RuleBreakingActivities.Count > 0)
        {
            return new InspectionResult
            {
                ErrorLevel = ruleInstance.ErrorLevel,
                HasErrors = true,
                RecommendationMessage = ruleInstance.RecommendationMessage,
                InspectionMessages = executor.RuleBreakingActivities
            };
        }

        return new InspectionResult
        {
            HasErrors = false
        };
    }

    private static void WalkWorkflow(IActivityModel currentNode, RestrictedActivitiesProcessor executor)
    {
        // A null node ends that branch. A node already in the set returns at once, so an object
        // reached through more than one parent is processed only once.
        if (currentNode == null || _visitedActivities.Contains(currentNode))
            return;

        // The node is marked before it is processed and before its children are walked. A child
        // path that leads back to this node therefore stops instead of recursing without end.
        _visitedActivities.Add(currentNode);
        executor.ProcessNode(currentNode);

        // Children are walked in the order Children yields them, so messages appear in depth-first
        // pre-order.
        foreach (var child in currentNode.Children)
        {
            WalkWorkflow(child, executor);
        }
    }
}
