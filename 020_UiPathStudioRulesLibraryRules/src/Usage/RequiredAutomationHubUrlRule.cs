/*
 * Project-level rule that reports an error when the project summary has no Automation Hub idea
 * URL, treating null and empty alike. Get attaches Inspect, the recommendation text and a default
 * Warning level, and limits the rule to the development and business scopes.
 */
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Usage;

public static class RequiredAutomationHubUrlRule
{
    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;
    internal static readonly string AutomationHubIdeaUrlParameterKey = "RequiredAutomationHubUrl";
    private const string RuleId = "ST-USG-034";

    internal static Rule<IProjectSummary> Get()
    {
        return new(
            Strings.ST_USG_034_Name,
            RuleId,
            Inspect)
        {
            RecommendationMessage = Strings.ST_USG_034_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel,
            ApplicableScopes =
            [
                "DevelopmentRule",
                "BusinessRule",
            ],
        };
    }

    private static InspectionResult Inspect(IProjectSummary projectSummary, Rule ruleInstance)
    {
       
        // A URL made only of whitespace is neither null nor empty, so it passes this check.
        if (string.IsNullOrEmpty(projectSummary.AutomationHubIdeaUrl))
        {
            {
                // The message is a fixed localized string with no formatting arguments.
                return new InspectionResult
                {
                    ErrorLevel = ruleInstance.ErrorLevel,
                    HasErrors = true,
                    RecommendationMessage = ruleInstance.RecommendationMessage,
                    Messages = [Strings.ST_USG_034_ErrorFormat],
                };
            }

           
        }
        return new InspectionResult { HasErrors = false };
    }
}
