/*
 * Applies a governance rules configuration to analyzer rule and counter entries in place. Each
 * Accept call looks up the entry by id in the configuration. An entry absent from it is disabled,
 * while a listed entry takes the configured enabled flag, parameter values and, for rules, error
 * level. Without any configuration, entries are left unchanged.
 */
using System.Linq;
using UiPath.Analyzer.Shared.Governance.Models;

namespace UiPath.Analyzer.Shared.Governance.Services
{
    public sealed class AnalyzerGovernanceFilterService : IAnalyzerGovernanceFilterService
    {
        /// <summary>
        /// May be null, in which case every Accept returns without touching the entry.
        /// </summary>
        private readonly GovernanceRulesConfig _rulesConfig;

        public AnalyzerGovernanceFilterService(GovernanceRulesConfig ruleConfig) 
        {
            _rulesConfig = ruleConfig;
        }

        private bool HasRulesConfig => _rulesConfig != null;
        public void Accept(IRuleEntry item)
        {
            if (!HasRulesConfig)
            {
                return;
            }

            var ruleInConfig = _rulesConfig.Rules?.FirstOrDefault(o => o.Id == item.RuleId);

            // Defaults to disabled, so a rule missing from the config, or a null Rules list,
            // switches the rule off.
            item.IsEnabled = ruleInConfig != null;
            if (ruleInConfig != null)
            {
                item.IsEnabled = ruleInConfig.IsEnabled;
                UpdateParameters(item.Parameters, ruleInConfig.Parameters);
                item.ErrorLevel = ruleInConfig.ErrorLevel;
            }
        }

        public void Accept(ICounterEntry item)
        {
            if (!HasRulesConfig)
            {
                return;
            }

            var counterInConfig = _rulesConfig.Counters?.FirstOrDefault(o => o.Id == item.CounterId);

            // Same default as for rules, but counters have no error level to copy.
            item.IsEnabled = counterInConfig != null;
            if (counterInConfig != null)
            {
                item.IsEnabled = counterInConfig.IsEnabled;
                UpdateParameters(item.Parameters, counterInConfig.Parameters);
            }
        }
        private void UpdateParameters(System.Collections.Generic.List<ParameterEntry> currentParameters, System.Collections.Generic.IReadOnlyCollection<GovernanceParameterEntry> governanceParameters)
        {
            if (currentParameters == null)
            {
                return;
            }

            // A null or empty governance list clears every current parameter rather than keeping
            // them.
            if (governanceParameters == null || !governanceParameters.Any())
            {
                currentParameters.Clear();
                return;
            }

            foreach (var governanceParameter in governanceParameters)
            {
                // Only parameters already on the entry are overwritten, matched by exact name.
                // Governance parameters with no match are ignored, and no new ones are added.
                var parameter = currentParameters.FirstOrDefault(o => o.Name == governanceParameter.Name);
                if (parameter != null)
                {
                    parameter.Value = governanceParameter.Value;
                }
            }
        }
    }
}
