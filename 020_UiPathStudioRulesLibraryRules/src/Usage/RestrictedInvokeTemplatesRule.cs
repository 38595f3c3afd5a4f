/*
 * Builds the workflow rule ST-USG-028 for the test-automation scope. It flags each invoke activity
 * whose workflow-file argument points at one of the project's templates. Inspect stops with no
 * errors unless the project output type is "Tests". Otherwise Walkthrough recurses depth-first
 * from the root and adds one message per offending invoke. Inspect then wraps the messages with
 * the rule instance's error level and recommendation.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Shared.Extensions;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

internal static class RestrictedInvokeTemplatesRule
{
    private const string RuleId = "ST-USG-028";
    public const string InvokeActivityArgumentName = "WorkflowFileName";
    public const string TestAutomationProjectOutputType = "Tests";
    private const TraceLevel DefaultErrorLevel = TraceLevel.Error;

    internal static global::UiPath.Studio.Activities.Api.Analyzer.Rules.Rule<IWorkflowModel> Get() =>
        new(Strings.ST_USG_028_Name, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_USG_028_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes = new List<string>() { nameof(RuleScopes.TestAutomationRule) }
        };

    private static InspectionResult Inspect(IWorkflowModel projectModel, global::UiPath.Studio.Activities.Api.Analyzer.Rules.Rule ruleInstance)
    {
        var messageList = new List<InspectionMessage>();

        // This is an exact, case-sensitive string comparison with "Tests". Any other output type,
        // or a null one, skips the walk entirely.
        if (projectModel.Project.ProjectOutputType != TestAutomationProjectOutputType)
            return new InspectionResult { HasErrors = false };
        
        Walkthrough(projectModel, projectModel.Root, messageList);

        if (messageList.Count > 0)
        {
            return new InspectionResult
            {
                ErrorLevel = ruleInstance.ErrorLevel,
                HasErrors = true,
                RecommendationMessage = ruleInstance.RecommendationMessage,
                InspectionMessages = messageList
            };
        }
        else
        {
            return new InspectionResult { HasErrors = false };
        }

    }

    /// <summary>
    /// This walk keeps no visited set, so each node reached is checked. Children are still walked
    /// below an invoke that has already been flagged.
    /// </summary>
    private static void Walkthrough(IWorkflowModel projectModel, IActivityModel? activityModel, List<InspectionMessage> messageList)
    {
        if (activityModel == null)
            return;
        
        if (activityModel.IsInvoke() && HasInvokedTemplates(projectModel, activityModel))
        {
            messageList.Add(new ActivityMessage
            {
                Message = string.Format(Strings.ST_USG_028_ErrorFormat, activityModel.DisplayName),
                ActivityId = activityModel.Id,
                ActivityDisplayName = activityModel.DisplayName
            });
        }

        foreach (var childNode in activityModel.Children)
        {
            Walkthrough(projectModel, childNode, messageList);
        }
    }

    private static bool HasInvokedTemplates(IWorkflowModel? projectModel, IActivityModel activityModel)
    {
        // Only the first argument whose display name is WorkflowFileName is used. If there is no
        // such argument, the method returns false.
        var invokedWorkflow = activityModel.Arguments.FirstOrDefault(x => x.DisplayName == InvokeActivityArgumentName);
        if (invokedWorkflow != null)
        {
            // Every leading and trailing double quote is trimmed, so "\"Tests\\A.xaml\"" becomes
            // Tests\A.xaml. Both sides are given the primary separator before IsPathEqual. A null
            // projectModel or Project makes the chain null, which "== true" turns into false.
            return projectModel?.Project
                       ?.Templates
                       .Any(x => x.Path.EnforcePrimaryDirectorySeparator().IsPathEqual(invokedWorkflow.DefinedExpression.TrimStart('"').TrimEnd('"').EnforcePrimaryDirectorySeparator())) ==
                   true;
        }

        return false;
    }
}
