/*
 * Builds an activity-level rule, limited to the business-rule scope, that flags If/Else activities
 * whose Then block is empty. When the Else block is empty too, the message uses the empty-If text;
 * otherwise it uses the empty-Then text. Each flagged activity gets one message, built with its
 * display name. Other activity types, and Ifs with a non-empty Then, pass an empty list to
 * Helpers.ComputeInspectionResult.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Humanizer;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Business;

internal static class IncompleteBranchingRuleX
{
    private const string RuleId = "ST-MRD-017";

    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    internal static Rule<IActivityModel> Get()
    {
        return new Rule<IActivityModel>(Strings.ST_MRD_017_Name, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_MRD_017_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes = new List<string> { BusinessRuleAnalysisScope.BusinessRule },
        };
    }

    private static InspectionResult Inspect(IActivityModel activityModel, Rule ruleInstance)
    {
        var errorMessages = new List<string>();

        if (activityModel is IIfElseModel ifElseModel)
        {
            var hasEmptyThen = ifElseModel.HasEmptyThenBlock();
            var hasEmptyElse = ifElseModel.HasEmptyElseBlock();

            // An empty Else alongside a non-empty Then is not reported; the Else state only picks
            // which message is used.
            if (hasEmptyThen)
            {
                if (hasEmptyElse)
                {
                    errorMessages.Add(string.Format(Strings.ST_MRD_017_EmptyIf_ErrorFormat, activityModel.DisplayName));
                }
                else
                {
                    errorMessages.Add(string.Format(Strings.ST_MRD_017_EmptyThen_ErrorFormat, activityModel.DisplayName));
                }
            }
        }

        return Helpers.ComputeInspectionResult(ruleInstance, errorMessages);
    }
}
