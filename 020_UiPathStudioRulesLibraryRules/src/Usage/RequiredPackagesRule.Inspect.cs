/*
 * Reports each required package pattern that none of the project's package references satisfies,
 * one message per unmet pattern, quoting the pattern as written.
 */
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

public static partial class RequiredPackagesRule
{
    private static InspectionResult Inspect(IProjectSummary projectSummary, Rule ruleInstance)
    {
        // Patterns come from the parameter or its default, split on ListItemsDelimiter, trimmed
        // and stripped of blank entries.
        var patterns = ruleInstance.GetParameterValue(RequiredPackagesParameterKey, DefaultRequiredPackagesParameterKey)
            .Split(ListItemsDelimiter).Select(p => p.Trim()).Where(p => p.Length > 0);
        // Null references become an empty list, so matchers are checked against nothing instead of
        // failing on null.
        var packages = projectSummary.PackageReferences ?? [];
        var messages = VersionMatcherFactory.GetMatchers(patterns)
            .Where(matcher => matcher.NotMatchesAnyPackage(packages))
            .Select(matcher => new InspectionMessage { Message = string.Format(Strings.ST_USG_027_ErrorFormat, matcher.OriginalPattern) })
            .ToList();

        return Helpers.ComputeInspectionResult(ruleInstance, messages);
    }
}
