/*
 * Reports variables whose display name is longer than a configurable maximum, which defaults to 30
 * characters. Inspect reads the limit once per run through GetLengthParameter and produces one
 * message per overlong variable in the container. It also substitutes the limit into the
 * recommendation text. Because the rule is generic over IVariableContainer, one definition serves
 * any container type passed as T.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming;

internal static class VariableLengthRule<T> where T : IVariableContainer
{
    private const string RuleId = "ST-NMG-008";
    private const string LengthParameterKey = "Length";
    private const string ConstraintRegex = @"[+]?\d+";
    private const int DefaultLength = 30;
    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    internal static Rule<T> Get()
    {
        var rule = new Rule<T>(
            Strings.ST_NMG_008_Name,
            RuleId,
            Inspect)
        {
            RecommendationMessage = Strings.ST_NMG_008_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel
        };

        rule.Parameters.Add(
            LengthParameterKey,
            new Parameter
            {
                Key = LengthParameterKey,
                LocalizedDisplayName = Strings.ST_NMG_008_ParamLength,
                DefaultValue = DefaultLength.ToString(),
                ConstraintRegex = ConstraintRegex,
            });

        return rule;
    }

    private static InspectionResult Inspect(T activityModel, Rule ruleInstance)
    {
        var length = GetLengthParameter(ruleInstance);
        var inspectionMessages = new List<InspectionMessage>();
        foreach (var variable in activityModel.Variables)
        {
            // The comparison is strict: with the default 30, a 30-character name passes and a
            // 31-character one is reported.
            if (variable.DisplayName.Length > length)
            {
                inspectionMessages.Add(new ActivityMessage
                {
                    Message = string.Format(
                        Strings.ST_NMG_008_ErrorFormat,
                        variable.DisplayName,
                        length),
                    SourceMember = variable,
                });
            }
        }

        return inspectionMessages.Count > 0
            ? new InspectionResult
            {
                ErrorLevel = ruleInstance.ErrorLevel,
                HasErrors = true,
                RecommendationMessage = string.Format(
                    ruleInstance.RecommendationMessage,
                    length),
                InspectionMessages = inspectionMessages,
            }
            : new InspectionResult { HasErrors = false };
    }

    private static int GetLengthParameter(Rule ruleInstance)
    {
        // Falls back to 30 when the parameter is absent, empty or not an integer, such as "abc".
        // Any value that int.TryParse accepts is used as is, so "0" reports every non-empty name.
        if (ruleInstance.Parameters.TryGetValue(LengthParameterKey, out var parameter) &&
            !string.IsNullOrEmpty(parameter.Value) &&
            int.TryParse(parameter.Value, out var len))
        {
            return len;
        }

        return DefaultLength;
    }
}
