using System.Diagnostics;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Studio.Analyzer.Rules.Configuration;

namespace UiPath.Workflow.StandaloneAnalyzer.Interfaces
{
    /// <summary>
    /// The kind of the rules configuration file the caller passes: a rules file as the analyzer
    /// writes it, or a governance policy in one of its two formats.
    /// </summary>
    public enum RulesConfigFileType
    {
        Default,
        AutomationOps,
        Studio
    }

    /// <summary>
    /// Reads a governance policy of one format into the analyzer's governance configuration.
    /// </summary>
    public interface IRulesConfigConverter
    {
        GovernanceAnalyzerConfig GetGovernanceAnalyzerConfig(string data, TraceLevel defaultTraceLevel);
    }

    /// <summary>
    /// A rules file to use: either the path of one or the configuration to write into one.
    /// </summary>
    public sealed class RulesConfigConverterResult
    {
        public string RuleConfigPath { get; set; }
        public RuleConfig Config { get; set; }
    }

    internal interface IRulesConfigSessionFactory
    {
        RulesConfigSession Create(string inputFile, RulesConfigFileType type, string defaultTraceLevel);
    }
}
