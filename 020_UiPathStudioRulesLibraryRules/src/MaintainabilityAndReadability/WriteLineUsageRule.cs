/*
 * Flags every WriteLine activity in a workflow. Inspect walks the activity tree from the root
 * through Children and adds one activity message, with id and display name, per match. It reports
 * an error only when at least one match was found.
 */
using System.Activities.Statements;
using System.Collections.Generic;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.MaintainabilityAndReadability;

internal static class WriteLineUsageRule
{
    private const string RuleId = "ST-MRD-011";
    private const System.Diagnostics.TraceLevel DefaultErrorLevel = System.Diagnostics.TraceLevel.Warning;
    /// <summary>
    /// Computed once. Matching below compares the full assembly-qualified name, so the type string
    /// must agree in its assembly, version and culture parts as well as the type name.
    /// </summary>
    private static string WriteLineType = typeof(WriteLine).AssemblyQualifiedName;

    internal static Rule<IWorkflowModel> Get() => new(
        Strings.ST_MRD_011_Name,
        RuleId,
        Inspect)
    {
        RecommendationMessage = Strings.ST_MRD_011_Recommendation, DefaultErrorLevel = DefaultErrorLevel
    };

    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
    {
        var messageList = new List<InspectionMessage>();
        WalkThrough(workflowModel.Root, messageList);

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

        return new InspectionResult
        {
            HasErrors = false,
        };
    }

    private static void WalkThrough(IActivityModel activityModel, List<InspectionMessage> messageList)
    {
        // A workflow without a root yields no messages and so a clean result.
        if (activityModel is null)
        {
            return;
        }

        if (activityModel.Type.Equals(WriteLineType))
        {
            messageList.Add(new ActivityMessage()
            {
                Message = string.Format(Strings.ST_MRD_011_ErrorFormat, activityModel.DisplayName),
                ActivityId = activityModel.Id,
                ActivityDisplayName = activityModel.DisplayName
            });
        }

        // Every child is visited whether or not its parent matched, so each match at any depth is
        // reported.
        foreach (var activityModelChild in activityModel.Children)
        {
            WalkThrough(activityModelChild, messageList);
        }
    }
}
