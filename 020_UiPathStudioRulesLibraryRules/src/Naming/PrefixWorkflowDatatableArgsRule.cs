/*
 * Checks the workflow's own DataTable-typed arguments and reports those whose name does not fit
 * the pattern for their direction. Each argument yields at most one WorkflowMessage, which carries
 * the argument and the workflow's display name.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using UiPath.Studio.Activities.Api.Analyzer.Rules;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.RulesLibrary.LocalizationResources;

namespace UiPath.Studio.RulesLibrary.Rules.Naming;

internal static class PrefixWorkflowDatatableArgsRule
{
    private const string RuleId = "ST-NMG-011";
    private const string DataTableTypePrefix = "System.Data.DataTable";
    private const TraceLevel DefaultErrorLevel = TraceLevel.Warning;

    /// <summary>
    /// Each pattern allows its direction prefix but does not require it, followed by "dt_", letters
    /// only, then optional trailing digits. For In, "in_dt_Orders", "dt_Orders" and "in_dt_Orders2"
    /// pass, while "out_dt_Orders", "in_dt_Order_List" and "in_dt_2Orders" fail.
    /// </summary>
    private static readonly Regex InRegex = new("^(in_)?dt_(\\p{L})+([0-9])*$");
    private static readonly Regex OutRegex = new("^(out_)?dt_(\\p{L})+([0-9])*$");
    private static readonly Regex IORegex = new("^(io_)?dt_(\\p{L})+([0-9])*$");

    internal static Rule<IWorkflowModel> Get()
    {
        return new Rule<IWorkflowModel>(
            Strings.ST_NMG_011_Name,
            RuleId,
            Inspect)
        {
            RecommendationMessage = Strings.ST_NMG_011_Recommendation,
            DefaultErrorLevel = DefaultErrorLevel
        };
    }

    private static InspectionResult Inspect(IWorkflowModel workflowModel, Rule ruleInstance)
    {
        var inspectionMessages = new List<InspectionMessage>();

        foreach (var argument in workflowModel.Arguments)
        {
            // An argument with no type makes the conditional expression null, which ?? turns into
            // true, so it is skipped like any non-DataTable argument.
            if (!argument.Type?.StartsWith(DataTableTypePrefix) ?? true)
            {
                continue;
            }

            switch (argument.Direction)
            {
                // A guarded case that matches moves on to the next argument. A name that fails its
                // own direction's pattern falls through to the unguarded cases and is reported. A
                // direction value outside these three matches no case and is never reported.
                case ArgumentDirection.In when InRegex.IsMatch(argument.DisplayName):
                    continue;
                case ArgumentDirection.Out when OutRegex.IsMatch(argument.DisplayName):
                    continue;
                case ArgumentDirection.InOut when IORegex.IsMatch(argument.DisplayName):
                    continue;
                case ArgumentDirection.In:
                case ArgumentDirection.Out:
                case ArgumentDirection.InOut:
                    inspectionMessages.Add(new WorkflowMessage
                    {
                        Message = string.Format(Strings.ST_NMG_011_ErrorFormat, argument.DisplayName),
                        SourceMember = argument,
                        DisplayName = workflowModel.DisplayName,
                    });
                    break;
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
