/*
 * Flags package references that a prohibited pattern matches, or that no allowed pattern matches
 * when allowed patterns exist. Those references pass through CheckProhibitedPackages to become
 * messages.
 */
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

internal static partial class RestrictedPackagesUsage
{
    private static InspectionResult Inspect(IProjectSummary projectSummary, Rule ruleInstance)
    {
        // Null references become an empty list, so nothing is flagged.
        var packages = projectSummary.PackageReferences ?? [];
        var prohibited = VersionMatcherFactory.GetMatchers(GetPatterns(ruleInstance, ProhibitedPackagesParameterKey));
        var allowed = VersionMatcherFactory.GetMatchers(GetPatterns(ruleInstance, AllowedPackagesParameterKey));

        // Prohibited packages are the ones a prohibited pattern matches; with an allowed list, every
        // package no allowed pattern matches is prohibited as well.
        var prohibitedReferences = packages.Where(package =>
            prohibited.Any(matcher => matcher.MatchesPackage(package)) ||
            (allowed.Any() && !allowed.Any(matcher => matcher.MatchesPackage(package))));
        // ToList runs the lazy filter once here.
        var messages = prohibitedReferences.CheckProhibitedPackages().ToList();

        return Helpers.ComputeInspectionResult(ruleInstance, messages);
    }

    /// <summary>
    /// Both lists fall back to DefaultPackagesParameterKey when unset, then are split on
    /// ListItemsDelimiter, trimmed and emptied of blank entries.
    /// </summary>
    private static IEnumerable<string> GetPatterns(Rule ruleInstance, string key) =>
        ruleInstance.GetParameterValue(key, DefaultPackagesParameterKey)
            .Split(ListItemsDelimiter).Select(p => p.Trim()).Where(p => p.Length > 0);
}
