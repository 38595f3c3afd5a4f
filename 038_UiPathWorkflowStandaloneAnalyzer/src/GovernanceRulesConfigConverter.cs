/*
 * Maps a GovernanceAnalyzerConfig onto the analyzer's own rule configuration types.
 * GovernanceConfigToResult either passes a referenced rules file path through, or rebuilds the
 * embedded rules and counters using ConvertRule, ConvertCounter and ConvertParameter. Only one of
 * RuleConfigPath or Config is set on the result.
 */
using System.Diagnostics;
using System.Linq;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Studio.Analyzer.Rules.Configuration;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;

namespace UiPath.Workflow.StandaloneAnalyzer;

public static class GovernanceRulesConfigConverter
{
    public static RulesConfigConverterResult GovernanceConfigToResult(GovernanceAnalyzerConfig governanceConfig, TraceLevel defaultTraceLevel)
    {
        // A referenced file wins, and any embedded rules are ignored in that case.
        if (governanceConfig.HasReferencedRulesConfigFile)
        {
            return new RulesConfigConverterResult
            {
                RuleConfigPath = governanceConfig.ReferencedRulesConfigFile
            };
        }
        
        // Embedded Rules and Counters must be non-null here, because Select is called on them
        // without a null check.
        var analyzerRulesConfig = new RuleConfig
        {
            Rules = governanceConfig.EmbeddedRulesConfig.Rules.Select(
                rule => ConvertRule(rule, defaultTraceLevel)).ToList(),
            Counters = governanceConfig.EmbeddedRulesConfig.Counters.Select(ConvertCounter).ToList()
        };

        return new RulesConfigConverterResult
        {
            Config = analyzerRulesConfig
        };
    }
    
    internal static RuleEntry ConvertRule(GovernanceRuleEntry rule, TraceLevel defaultTraceLevel)
    {
        return new RuleEntry
        {
            RuleId = rule.Id,
            IsEnabled = rule.IsEnabled,
            ErrorLevel = rule.ErrorLevel ?? defaultTraceLevel,
            Parameters = rule.Parameters?.Select(ConvertParameter).ToList()
        };
    }

    internal static CounterEntry ConvertCounter(GovernanceCounterEntry counter)
    {
        return new CounterEntry
        {
            CounterId = counter.Id,
            IsEnabled = counter.IsEnabled,
            Parameters = counter.Parameters?.Select(ConvertParameter).ToList()
        };
    }

    internal static ParameterEntry ConvertParameter(GovernanceParameterEntry param)
    {
        return new ParameterEntry
        {
            Name = param.Name, 
            Value = param.Value
        };
    }
}
