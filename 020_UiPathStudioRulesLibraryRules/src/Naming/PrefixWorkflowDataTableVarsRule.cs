/*
 * Checks each variable of a single variable container and reports every DataTable-typed variable
 * whose name breaks the dt_ pattern, one message per variable. The rule is generic over
 * IVariableContainer, so the same check works for any container type supplied as T.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming;

internal static class PrefixWorkflowDataTableVarsRule<T> where T : IVariableContainer
{
    private const string RuleId = "ST-NMG-009";
    private const string DataTableTypePrefix = "System.Data.DataTable";
    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    /// <summary>
    /// The name must start with "dt_" and continue with one or more letter-or-digit segments joined
    /// by single underscores: "dt_Orders" and "dt_Orders_2" pass, while "dt_", "dt__Orders" and
    /// "dtOrders" fail.
    /// </summary>
    private static readonly Regex DtRegex = new(@"^dt_(?:[\p{L}0-9]+_)*[\p{L}0-9]+$");

    internal static Rule<T> Get()
    {
        return new Rule<T>(
            Strings.ST_NMG_009_Name,
            RuleId,
            Inspect)
        {
            RecommendationMessage = Strings.ST_NMG_009_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel
        };
    }

    private static InspectionResult Inspect(T activityModel, Rule ruleInstance)
    {
        var inspectionMessages = new List<InspectionMessage>();

        foreach (var variable in activityModel.Variables)
        {
            // Variables with no type are skipped rather than reported.
            if (variable.Type != null && variable.Type.StartsWith(DataTableTypePrefix) && !DtRegex.IsMatch(variable.DisplayName))
            {
                inspectionMessages.Add(new ActivityMessage
                {
                    Message = string.Format(Strings.ST_NMG_009_ErrorFormat, variable.DisplayName),
                    SourceMember = variable,
                });
            }
        }

        return inspectionMessages.Count > 0
            ? new InspectionResult
            {
                ErrorLevel = ruleInstance.ErrorLevel,
                HasErrors = true,
                RecommendationMessage = ruleInstance.RecommendationMessage,
                InspectionMessages = inspectionMessages,
            }
            : new InspectionResult { HasErrors = false };
    }
}
