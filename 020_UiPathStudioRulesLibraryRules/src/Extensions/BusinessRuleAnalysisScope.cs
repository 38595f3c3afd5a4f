using UiPath.Studio.Activities.Api.Analyzer.Rules;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

/// <summary>
/// The scopes a rule can name in its ApplicableScopes.
/// </summary>
internal static class BusinessRuleAnalysisScope
{
    internal const string BusinessRule = nameof(RuleScopes.BusinessRule);
    internal const string DevelopmentRule = nameof(RuleScopes.DevelopmentRule);
    internal const string TestAutomationRule = nameof(RuleScopes.TestAutomationRule);
}
