/*
 * Reads Studio governance data by loading it into the shared serializer and taking its Development
 * category as the analyzer config.
 */
using System.Diagnostics;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Studio.Governance.Services;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;

namespace UiPath.Workflow.StandaloneAnalyzer;

public class StudioGovernanceRulesConfigConverter : IRulesConfigConverter
{
    private readonly IGovernanceSerializer _governanceSerializer;

    public StudioGovernanceRulesConfigConverter(IGovernanceSerializer governanceSerializer)
    {
        _governanceSerializer = governanceSerializer;
    }
    public GovernanceAnalyzerConfig GetGovernanceAnalyzerConfig(string data, TraceLevel defaultTraceLevel)
    {
        // The serializer carries state between these two calls, so Load must run before
        // GetCategoryConfig.
        _governanceSerializer.Load(data);
        return _governanceSerializer.GetCategoryConfig<GovernanceAnalyzerConfig>("Development");
    }
}
