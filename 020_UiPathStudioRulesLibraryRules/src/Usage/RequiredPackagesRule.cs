/*
 * Declares the project-level rule ST-USG-027, whose default severity is Error rather than Warning.
 * Get wires in the Inspect callback, the recommendation text and the two applicable scopes, then
 * registers a single RequiredPackages parameter under the key that Inspect reads.
 */
using System.Diagnostics;
using NuGet.Versioning;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

public static partial class RequiredPackagesRule
{
    internal static readonly string RequiredPackagesParameterKey = "RequiredPackages";
    private static readonly string DefaultRequiredPackagesParameterKey = string.Empty;

    private const string RuleId = "ST-USG-027";
    private const TraceLevel DefaultErrorLevel = TraceLevel.Error;
    private const char ListItemsDelimiter = ',';
    
    internal static Rule<IProjectSummary> Get()
    {
        Rule<IProjectSummary> requiredPackagesRule = new(
            Strings.ST_USG_027_Name,
            RuleId,
            Inspect)
        {
            RecommendationMessage = Strings.ST_USG_027_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes =
            [
                "DevelopmentRule",
                "BusinessRule",
            ],
        };
        // No DefaultValue is set, unlike the parameters of the other rules, so this parameter
        // starts with whatever Parameter holds by default.
        requiredPackagesRule.Parameters.Add(
            RequiredPackagesParameterKey,
            new Parameter
            {
                Key = RequiredPackagesParameterKey,
                LocalizedDisplayName = Strings.ST_USG_027_RequiredPackagesParameter
            });
        return requiredPackagesRule;
    }
}
