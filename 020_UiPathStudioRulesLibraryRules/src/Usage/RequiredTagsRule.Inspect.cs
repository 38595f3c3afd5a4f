/*
 * Splits the required-tags parameter and reports each listed tag the project lacks. There is one
 * message per missing tag.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

public static partial class RequiredTagsRule
{
    /// <summary>
    /// Each tag the parameter lists (comma separated, "*" as a wildcard) must be among the project's tags.
    /// </summary>
    private static InspectionResult Inspect(IProjectSummary projectSummary, Rule ruleInstance)
    {
        // A parameter present with a null value falls back to the default just as a missing one
        // does; an empty string is kept and, once blanks are filtered, produces no messages.
        var requiredTags = ruleInstance.Parameters.TryGetValue(RequiredTagsParameterKey, out var parameter)
            ? parameter.Value ?? DefaultRequiredTagsParameterKey
            : DefaultRequiredTagsParameterKey;
        // Null project tags become an empty list, so IsTagAvailable never receives null.
        var tags = projectSummary.Tags ?? [];
        var messageList = requiredTags.Split(Delimiter)
            .Select(t => t.Trim())
            .Where(t => t.Length > 0 && !IsTagAvailable(t, tags))
            .Select(t => new InspectionMessage { Message = string.Format(Strings.ST_USG_032_ErrorFormat, t) })
            .ToList();
        return GetInspectionResult(messageList, ruleInstance);
    }
}
