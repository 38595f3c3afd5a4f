/*
 * Turns AutomationOps governance JSON into a GovernanceAnalyzerConfig. Deserialize maps the text
 * onto a RoboticsOpsResponse with Newtonsoft.Json. The injected rule processor then derives the
 * analyzer config from that response.
 */
using System.Diagnostics;
using Newtonsoft.Json;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Shared;
using UiPath.Studio.Governance.RoboticsOps.Model;
using UiPath.Studio.Governance.RoboticsOps.Services;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;
using Trace = System.Diagnostics.Trace;

namespace UiPath.Workflow.StandaloneAnalyzer;

public sealed class AutomationOpsGovernanceRulesConfigConverter : IRulesConfigConverter
{
    private readonly IRuleProcessor _processor;

    public AutomationOpsGovernanceRulesConfigConverter(IRuleProcessor processor)
    {
        _processor = processor;
    }

    public GovernanceAnalyzerConfig GetGovernanceAnalyzerConfig(string data, TraceLevel defaultTraceLevel)
    {
        var response = Deserialize(data);
        return _processor.ProcessRules<GovernanceAnalyzerConfig>(response);
    }

    /// <summary>
    /// Static and internal, so the JSON mapping can be used without building a converter;
    /// Newtonsoft throws on malformed text instead of returning null.
    /// </summary>
    internal static RoboticsOpsResponse Deserialize(string data)
    {
        return JsonConvert.DeserializeObject<RoboticsOpsResponse>(data);
    }
}
