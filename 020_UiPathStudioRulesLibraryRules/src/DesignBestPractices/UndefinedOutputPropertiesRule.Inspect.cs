/*
 * Flags each out argument of one activity that fails the RightSideAssignmentIsArgumentOrVariable
 * check, with one message per argument. Activities whose type name is on the configured excluded
 * list are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.DesignBestPractices;

internal static partial class UndefinedOutputPropertiesRule
{
    private static InspectionResult Inspect(IActivityModel activityModel, Rule ruleInstance)
    {
        // The parameter is a comma-separated list: entries are trimmed and empty ones dropped, so
        // "A, ,B" excludes A and B. The query is lazy and is only evaluated by Contains below.
        var excluded = ruleInstance.GetParameterValue(ExcludedParameterKey, DefaultExcludedList)
            .Split(',').Select(name => name.Trim()).Where(name => name.Length > 0);
        var activityTypeName = activityModel.Type?.FromFullyQualifiedName();
        // Contains compares ordinally and case-sensitively against the name that
        // FromFullyQualifiedName returns. An activity with a null type passes with no errors.
        if (activityTypeName == null || excluded.Contains(activityTypeName))
        {
            return new InspectionResult { HasErrors = false };
        }

        var messages = new List<InspectionMessage>();
        // Only Direction Out is checked, so In and InOut arguments are never flagged.
        foreach (var argument in activityModel.GetActivityAllLevelsArguments().Where(a => a.Direction == ArgumentDirection.Out))
        {
            if (!RightSideAssignmentIsArgumentOrVariable(argument, activityModel))
            {
                messages.Add(new ActivityMessage
                {
                    Message = string.Format(Strings.ST_DBP_020_ErrorFormat, activityModel.DisplayName, argument.DisplayName),
                    ActivityId = activityModel.GetActivityId(),
                    ActivityDisplayName = activityModel.DisplayName
                });
            }
        }

        // With no messages the result has no errors; otherwise it takes the rule's error level.
        return Helpers.ComputeInspectionResult(ruleInstance, messages);
    }
}
