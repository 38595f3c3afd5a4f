using System.Collections.Generic;
using System.Diagnostics;
using Humanizer;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices;

internal static partial class UndefinedOutputPropertiesRule
{
    private const string RuleId = "ST-DBP-020";
    /// <summary>
    /// Key under which the exclusion list is stored in the rule's parameters.
    /// </summary>
    private const string ExcludedParameterKey = "Excluded";

    /// <summary>
    /// Comma-separated, fully qualified activity type names used as the parameter's default value.
    /// </summary>
    private const string DefaultExcludedList =
        "UiPath.Core.Activities.ForEach, UiPath.Core.Activities.MessageBox, UiPath.Excel.Activities.Business.ExecuteMacroX, UiPath.UIAutomationNext.Activities.NCheckState, UiPath.Excel.Activities.Business.InsertSheetX";

    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    internal static Rule<IActivityModel> Get()
    {
        var rule = new Rule<IActivityModel>(Strings.ST_DBP_020_Name, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_DBP_020_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes = new List<string> { BusinessRuleAnalysisScope.DevelopmentRule, BusinessRuleAnalysisScope.BusinessRule },
            DefaultIsEnabled = false,
        };

        // Adds a user-editable parameter whose default is the type list above; the rule itself is
        // disabled unless turned on.
        rule.Parameters.Add(
            ExcludedParameterKey,
            new Parameter
            {
                Key = ExcludedParameterKey,
                LocalizedDisplayName = Strings.ST_DBP_020_ParamExcluded,
                DefaultValue = DefaultExcludedList,
            });

        return rule;
    }

    /// <summary>
    /// Returns true when the argument's expression starts with the name of a variable, argument or
    /// delegate argument assigned in the given activity.
    /// </summary>
    private static bool RightSideAssignmentIsArgumentOrVariable(IArgumentModel argumentModel, IActivityModel activityModel)
    {
        // A null or empty expression has no leading name, so it never matches.
        if (string.IsNullOrEmpty(argumentModel.DefinedExpression))
        {
            return false;
        }

        // The name ends at the first space, dot, parenthesis or bracket. For example, "dt.Rows(0)"
        // has a dot at index 2, giving "dt"; "total" has no separator and is used whole.
        var separatorIdx = argumentModel.DefinedExpression.IndexOfAny(new[] { ' ', '.', '(', '[' });
        var name = separatorIdx == -1 ? argumentModel.DefinedExpression : argumentModel.DefinedExpression[..separatorIdx];

        return activityModel.IsAssignedMemberVariable(name) || activityModel.IsAssignedMemberArgument(name) || activityModel.IsAssignedMemberDelegateArgument(name);
    }
}
