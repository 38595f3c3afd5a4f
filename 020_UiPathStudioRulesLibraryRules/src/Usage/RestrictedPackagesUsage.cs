/*
 * Builds the project-summary rule ST-USG-014 with a prohibited-packages parameter and an
 * allowed-packages parameter, neither given a DefaultValue. CheckProhibitedPackages turns package
 * references into one InspectionMessage each, naming the package by GetFullPackageName.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Extensions;
using UiPath.Studio.RulesLibrary.Rules.Utils.VersionPatternMatchers;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

internal static partial class RestrictedPackagesUsage
{
    private const string RuleId = "ST-USG-014";
    private const TraceLevel DefaultErrorLevel = TraceLevel.Error;
    private const char ListItemsDelimiter = ',';

    /// <summary>
    /// The parameter keys are declared below this method. Static field initializers still run
    /// before Get reads them, so the keys are set by then.
    /// </summary>
    internal static global::UiPath.Studio.Activities.Api.Analyzer.Rules.Rule<IProjectSummary> Get() =>
        new(Strings.ST_USG_014_NewName, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_USG_014_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes = new List<string>()
            {
                nameof(RuleScopes.DevelopmentRule),
                nameof(RuleScopes.BusinessRule)
            },
            Parameters =
            {
                {
                    ProhibitedPackagesParameterKey,
                    new Parameter
                    {
                        Key = ProhibitedPackagesParameterKey,
                        LocalizedDisplayName = Strings.ST_USG_014_ProhibitedPackagesParameter
                    }
                },
                {
                    AllowedPackagesParameterKey,
                    new Parameter
                    {
                        Key = AllowedPackagesParameterKey,
                        LocalizedDisplayName = Strings.ST_USG_014_AllowedPackagesParameter
                    }
                }
            }
        };

    /// <summary>
    /// Select is lazy, so messages are built only when the result is enumerated, and empty input
    /// gives no messages. These are plain InspectionMessage objects, not tied to any activity.
    /// </summary>
    private static IEnumerable<InspectionMessage> CheckProhibitedPackages(this IEnumerable<IPackageReference> prohibitedReferences)
    {
        return prohibitedReferences.Select(matchingPackage =>
            new InspectionMessage { Message = string.Format(Strings.ST_USG_014_ErrorFormat, matchingPackage.GetFullPackageName()) });
    }

    internal static readonly string ProhibitedPackagesParameterKey = "ProhibitedPackages";
    internal static readonly string AllowedPackagesParameterKey = "AllowedPackages";
    private static readonly string DefaultPackagesParameterKey = string.Empty;
}
