using System.Collections.Generic;
using UiPath.Studio.Activities.Api.Analyzer.Rules;

namespace UiPath.Studio.RulesLibrary.Rules.Extensions;

internal static class Helpers
{
    /// <summary>
    /// A rule's result from the messages it found: errors at the rule's level when there are any.
    /// </summary>
    internal static InspectionResult ComputeInspectionResult(Rule ruleInstance, List<string> errorMessages) =>
        errorMessages.Count == 0
            ? new InspectionResult { HasErrors = false }
            : new InspectionResult
            {
                HasErrors = true,
                ErrorLevel = ruleInstance.ErrorLevel,
                RecommendationMessage = ruleInstance.RecommendationMessage,
                Messages = errorMessages
            };

    /// <summary>
    /// The same, for a rule whose messages carry their source (activity, variable, argument).
    /// </summary>
    internal static InspectionResult ComputeInspectionResult(Rule ruleInstance, List<InspectionMessage> messages) =>
        messages.Count == 0
            ? new InspectionResult { HasErrors = false }
            : new InspectionResult
            {
                HasErrors = true,
                ErrorLevel = ruleInstance.ErrorLevel,
                RecommendationMessage = ruleInstance.RecommendationMessage,
                InspectionMessages = messages
            };
}
