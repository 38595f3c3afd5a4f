/*
 * Builds the project-summary rule ST-USG-032 with one required-tags parameter, and adds two
 * helpers. IsTagAvailable checks one required tag against a collection of tags.
 * GetInspectionResult turns the collected messages into the rule's result.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;
using UiPath.Studio.RulesLibrary.Rules.Utils;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

public static partial class RequiredTagsRule
{
    private const string RuleId = "ST-USG-032";
    private const char Delimiter = ',';
    private const TraceLevel DefaultErrorLevel = TraceLevel.Error;
    internal static readonly string RequiredTagsParameterKey = "RequiredTags";
    private static readonly string DefaultRequiredTagsParameterKey = string.Empty;

    internal static global::UiPath.Studio.Activities.Api.Analyzer.Rules.Rule<IProjectSummary> Get() =>
        new(Strings.ST_USG_032_Name, RuleId, Inspect)
        {
            RecommendationMessage = Strings.ST_USG_032_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes = new List<string> { "DevelopmentRule", "BusinessRule" },
            Parameters =
            {
                {
                    RequiredTagsParameterKey,
                    new Parameter { Key = RequiredTagsParameterKey, LocalizedDisplayName = Strings.ST_USG_032_Name }
                }
            }
        };

    /// <summary>
    /// A required tag counts as present when any tag matches it through ParameterUtils.Matches. An
    /// empty tag collection always gives false.
    /// </summary>
    private static bool IsTagAvailable(string requiredTag, IReadOnlyCollection<string> tags)
    {
        return tags.Any(tag => ParameterUtils.Matches(requiredTag, tag));
    }

    private static InspectionResult GetInspectionResult(List<InspectionMessage> messageList, global::UiPath.Studio.Activities.Api.Analyzer.Rules.Rule ruleInstance)
    {
        // An empty list means no errors. Otherwise the result carries the list and takes its error
        // level and recommendation from ruleInstance, which need not equal the DefaultErrorLevel
        // set in Get.
        return messageList.Count == 0
            ? new InspectionResult { HasErrors = false }
            : new InspectionResult
            {
                HasErrors = true,
                InspectionMessages = messageList,
                ErrorLevel = ruleInstance.ErrorLevel,
                RecommendationMessage = ruleInstance.RecommendationMessage
            };
    }
}
