/*
 * Picks a processor from the rule's activity lists and runs it over the workflow. A prohibited
 * list takes precedence over an allowed list, and with neither set the workflow passes without
 * being walked.
 */
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

internal static partial class RestrictedActivitiesRule
{
    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
    {
        var prohibited = GetActivityNames(ruleInstance, ProhibitedArgumentKey);
        var allowed = GetActivityNames(ruleInstance, AllowedArgumentKey);
        // Example: prohibited "A" with allowed "B" gives a ProhibitedActivitiesProcessor, and the
        // allowed list is ignored.
        RestrictedActivitiesProcessor executor = prohibited.Length > 0
            ? new ProhibitedActivitiesProcessor(workflowModel.RelativePath, prohibited)
            : allowed.Length > 0
                ? new AllowedActivitiesProcessor(workflowModel.RelativePath, allowed)
                : null;
        if (executor == null)
        {
            return new InspectionResult { HasErrors = false };
        }

        // _visitedActivities is static state shared across inspections, so it is cleared before
        // every Execute to keep entries from an earlier workflow from carrying over.
        _visitedActivities.Clear();
        return Execute(workflowModel, ruleInstance, executor);
    }

    /// <summary>
    /// Splits on ActivityNameSeparator, trims, and drops blanks, so an unset key yields an empty
    /// array.
    /// </summary>
    private static string[] GetActivityNames(Rule ruleInstance, string key) =>
        ruleInstance.GetParameterValue(key, string.Empty)
            .Split(ActivityNameSeparator).Select(name => name.Trim()).Where(name => name.Length > 0).ToArray();
}
