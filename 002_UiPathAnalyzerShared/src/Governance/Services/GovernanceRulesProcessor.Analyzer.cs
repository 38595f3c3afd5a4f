/*
 * Translates the Analyzer governance category between the server's JSON policy and
 * GovernanceAnalyzerConfig, in both directions. ProcessRules reads the response Data as a JObject
 * and fills a fresh config through four private readers, one per top-level key.
 * ProcessCategoryConfig goes the other way: it writes the two scalar settings and merges in one
 * array for embedded rules and one for embedded counters. Rules and counters share one shape (id,
 * enabled flag and a key/value parameter list) under distinct key names, and only rules carry an
 * error level. Writing adds a use-default flag to each parameter, and reading never looks at that
 * flag.
 */
using System;
using Newtonsoft.Json.Linq;
using UiPath.Analyzer.Shared.Governance.Services;
using UiPath.Studio.Governance.RoboticsOps.Model;
using UiPath.Analyzer.Shared.Governance.Models;
using ProcessorUtils = UiPath.Studio.Governance.RoboticsOps.Services.RulesProcessorUtils;

namespace UiPath.Analyzer.Shared.Governance.Services
{
    /// <summary>
    /// Holds no instance state; every member works only on the config or response passed in.
    /// </summary>
    public sealed class AnalyzerRulesProcessor : UiPath.Studio.Governance.RoboticsOps.Services.IRuleProcessor
    {
        //Rule IDs
        internal const string AllowEditRuleId = "analyzer-allow-edit";
        /// <summary>
        /// Top-level keys of the response Data; each has one reader in ProcessRules and one writer
        /// in ProcessCategoryConfig.
        /// </summary>
        internal const string EmbeddedRulesConfigRulesRuleId = "embedded-rules-config-rules";
        internal const string EmbeddedRulesConfigCountersRuleId = "embedded-rules-config-counter";
        internal const string ReferencedRulesConfigFileRuleId = "referenced-rules-config-file";
        //Rule parameter IDs
        internal const string IdRuleParameterId = "code-embedded-rules-config-rules";
        internal const string IsEnabledRuleParameterId = "is-enabled-embedded-rules-config-rules";
        internal const string ParametersRuleParameterId = "parameters-embedded-rules-config-rules";
        internal const string ParametersRuleKeyParameterId = "key-embedded-rules-config-rules";
        internal const string ParametersRuleValueParameterId = "value-embedded-rules-config-rules";
        /// <summary>
        /// Only the writers use this key; the readers ignore it and turn a missing value key into a
        /// null Value.
        /// </summary>
        internal const string ParametersRuleValueUseDefaultValueParameterId = "value-use-default-value-rules";
        /// <summary>
        /// This error level key has no counter counterpart, because counter entries carry no
        /// severity.
        /// </summary>
        internal const string ErrorLevelRuleParameterId = "default-action";
        //Counter parameter IDs
        internal const string IdCounterParameterId = "code-embedded-rules-config-counter";
        internal const string IsEnabledCounterParameterId = "is-enabled-embedded-rules-config-counter";
        internal const string ParametersCounterParameterId = "parameters-embedded-rules-config-counter";
        internal const string ParametersCounterKeyParameterId = "key-embedded-rules-config-counter";
        internal const string ParametersCounterValueParameterId = "value-embedded-rules-config-counter";
        internal const string ParametersCounterValueUseDefaultValueParameterId = "value-use-default-value-counters";
        #region Process rules - initialize
        /// <summary>
        /// Builds a new config from the response. T is expected to be GovernanceAnalyzerConfig,
        /// since Convert.ChangeType hands back the same object when its type already matches.
        /// </summary>
        public T ProcessRules<T>(RoboticsOpsResponse response)
            where T : UiPath.Studio.Governance.Models.GovernanceCategoryConfig
        {
            // EmbeddedRulesConfig must exist before parsing, because both embedded readers add to
            // its lists without a null check.
            var processedConfig = new GovernanceAnalyzerConfig
            {
                EmbeddedRulesConfig = new GovernanceRulesConfig()
            };
            // This sits outside the try, so a Data that does not serialize to a JSON object throws
            // to the caller; a missing key just gives a null token.
            var responseData = JObject.FromObject(response.Data);
            try
            {
                // Order matters on failure, because the first throw skips every later step. For
                // example, an unknown error level on the second rule keeps the first rule but
                // leaves counters empty, AllowEdit false and ReferencedRulesConfigFile null.
                ProcessAnalyzerEmbeddedRules(responseData[EmbeddedRulesConfigRulesRuleId], processedConfig);
                ProcessAnalyzerEmbeddedCounters(responseData[EmbeddedRulesConfigCountersRuleId], processedConfig);
                ProcessAnalyzerAllowEdit(responseData[AllowEditRuleId], processedConfig);
                ProcessAnalyzerReferencedRulesConfigFile(responseData[ReferencedRulesConfigFileRuleId], processedConfig);
            }
            catch (Exception ex)
            {
                // The exception is traced and swallowed, so callers get a partly filled config
                // instead of an error.
                UiPath.Shared.ExceptionMethods.Trace(ex, "AnalyzerRulesProcessor.ProcessRules");
            }
            return (T)Convert.ChangeType(processedConfig, typeof(T));
        }
        #endregion
        #region ProcessCategoryConfig
        /// <summary>
        /// Serializes a config back into the server's key layout; anything that is not a
        /// GovernanceAnalyzerConfig, null included, gives an empty JObject.
        /// </summary>
        public JObject ProcessCategoryConfig<T>(T config) where T : UiPath.Studio.Governance.Models.GovernanceCategoryConfig
        {
            var responseData = new JObject();
            // Union matters only when a key already exists. Rules and counters use separate keys,
            // so each merge adds its array whole.
            var mergeSettings = new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Union };

            if (Convert.ChangeType(config, typeof(GovernanceAnalyzerConfig)) is GovernanceAnalyzerConfig analyzerConfig)
            {
                ProcessorUtils.MergeValueIn(responseData, AllowEditRuleId, analyzerConfig.AllowEdit);
                ProcessorUtils.MergeValueIn(responseData, ReferencedRulesConfigFileRuleId, analyzerConfig.ReferencedRulesConfigFile);
                responseData.Merge(ProcessAnalyzerEmbeddedRulesFromCategoryConfig(analyzerConfig), mergeSettings);
                responseData.Merge(ProcessAnalyzerEmbeddedCountersFromCategoryConfig(analyzerConfig), mergeSettings);
            }
            return responseData;
        }
        #endregion
        #region Analyzer rules
        private static void ProcessAnalyzerAllowEdit(JToken rule, GovernanceAnalyzerConfig config)
        {
            config.AllowEdit = ProcessorUtils.EvaluateAllowEdit(rule);
        }

        private static void ProcessAnalyzerReferencedRulesConfigFile(JToken rule, GovernanceAnalyzerConfig config)
        {
            // A missing key gives an empty string and a present token is stored as its text, so
            // HasReferencedRulesConfigFile is true for any non-empty value.
            config.ReferencedRulesConfigFile = rule?.ToString() ?? string.Empty;
        }
        private static void ProcessAnalyzerEmbeddedRules(JToken rules, GovernanceAnalyzerConfig config)
        {
            // A missing rules key leaves the list empty; otherwise each element must be an object
            // holding the keys read below.
            if (rules is null) return;
            foreach (var rule in rules)
            {
                var ruleEntry = new GovernanceRuleEntry
                {
                    Id = rule[IdRuleParameterId]?.ToObject<string>(),
                    IsEnabled = ProcessorUtils.EvalutateNullableBoolRule(rule[IsEnabledRuleParameterId])
                };
                // The error level is parsed by its case-sensitive TraceLevel name, such as
                // "Warning". An unknown name throws and ends the try block in ProcessRules.
                if (rule[ErrorLevelRuleParameterId] is not null)
                {
                    ruleEntry.ErrorLevel = (System.Diagnostics.TraceLevel)Enum.Parse(typeof(System.Diagnostics.TraceLevel), rule[ErrorLevelRuleParameterId].ToObject<string>());
                }
                // Parameters stay null when the key is absent but become an empty list for an
                // empty array, and the writer keeps that difference.
                if (rule[ParametersRuleParameterId] is not null)
                {
                    ruleEntry.Parameters = [];
                    foreach (var ruleParameter in rule[ParametersRuleParameterId])
                    {
                        // A missing key or value entry becomes a null Name or Value; a null Value
                        // is what the writer encodes as use-default true.
                        ruleEntry.Parameters.Add(new GovernanceParameterEntry
                        {
                            Name = ruleParameter[ParametersRuleKeyParameterId]?.ToString(),
                            Value = ruleParameter[ParametersRuleValueParameterId]?.ToString()
                        });
                    }
                }
                config.EmbeddedRulesConfig.Rules.Add(ruleEntry);
            }
        }
        /// <summary>
        /// Mirrors the rules reader with the counter key names and no error level.
        /// </summary>
        private static void ProcessAnalyzerEmbeddedCounters(JToken rules, GovernanceAnalyzerConfig config)
        {
            if (rules is null) return;
            foreach (var rule in rules)
            {
                var counterEntry = new GovernanceCounterEntry
                {
                    Id = rule[IdCounterParameterId]?.ToObject<string>(),
                    IsEnabled = ProcessorUtils.EvalutateNullableBoolRule(rule[IsEnabledCounterParameterId]),
                };
                if (rule[ParametersCounterParameterId] is not null)
                {
                    counterEntry.Parameters = [];
                    foreach (var ruleParameter in rule[ParametersCounterParameterId])
                    {
                        counterEntry.Parameters.Add(new GovernanceParameterEntry
                        {
                            Name = ruleParameter[ParametersCounterKeyParameterId]?.ToString(),
                            Value = ruleParameter[ParametersCounterValueParameterId]?.ToString()
                        });
                    }
                }
                config.EmbeddedRulesConfig.Counters.Add(counterEntry);
            }
        }
        /// <summary>
        /// Always writes the rules key, with an empty array when the config holds no rules.
        /// </summary>
        private static JObject ProcessAnalyzerEmbeddedRulesFromCategoryConfig(GovernanceAnalyzerConfig config)
        {
            var responseData = new JObject();
            var convertedRules = new JArray();
            responseData[EmbeddedRulesConfigRulesRuleId] = convertedRules;
            config.EmbeddedRulesConfig.Rules.ForEach(configRule =>
            {
                var convertedRule = new JObject();
                convertedRule[IdRuleParameterId] = configRule.Id;
                convertedRule[IsEnabledRuleParameterId] = configRule.IsEnabled;
                // Severity is written as its TraceLevel name, the form the reader parses back with
                // Enum.Parse.
                convertedRule[ErrorLevelRuleParameterId] = configRule.ErrorLevel.ToString();
                if (configRule.Parameters is not null)
                {
                    var convertedRuleParameters = new JArray();
                    configRule.Parameters.ForEach(configParameter =>
                    {
                        var convertedParameter = new JObject();
                        convertedParameter[ParametersRuleKeyParameterId] = configParameter.Name;
                        // A null Value is written as use-default true with no value key. For
                        // example, Name "Max" with Value null becomes
                        // {"key-embedded-rules-config-rules": "Max",
                        // "value-use-default-value-rules": true}, which reads back as Value null.
                        if (configParameter.Value is null)
                        {
                            convertedParameter[ParametersRuleValueUseDefaultValueParameterId] = true;
                        }
                        else
                        {
                            convertedParameter[ParametersRuleValueUseDefaultValueParameterId] = false;
                            convertedParameter[ParametersRuleValueParameterId] = configParameter.Value;
                        }
                        convertedRuleParameters.Add(convertedParameter);
                    });
                    convertedRule[ParametersRuleParameterId] = convertedRuleParameters;
                }
                convertedRules.Add(convertedRule);
            });
            return responseData;
        }
        /// <summary>
        /// Same layout as the rules writer but with counter keys and no error level; an empty
        /// counter list still writes an empty array.
        /// </summary>
        private static JObject ProcessAnalyzerEmbeddedCountersFromCategoryConfig(GovernanceAnalyzerConfig config)
        {
            var responseData = new JObject();
            var convertedCounters = new JArray();
            responseData[EmbeddedRulesConfigCountersRuleId] = convertedCounters;
            config.EmbeddedRulesConfig.Counters.ForEach(configCounter =>
            {
                var convertedCounter = new JObject();
                convertedCounter[IdCounterParameterId] = configCounter.Id;
                convertedCounter[IsEnabledCounterParameterId] = configCounter.IsEnabled;
                if (configCounter.Parameters is not null)
                {
                    var convertedCounterParameters = new JArray();
                    configCounter.Parameters.ForEach(configParameter =>
                    {
                        var convertedParameter = new JObject();
                        convertedParameter[ParametersCounterKeyParameterId] = configParameter.Name;
                        if (configParameter.Value is null)
                        {
                            convertedParameter[ParametersCounterValueUseDefaultValueParameterId] = true;
                        }
                        else
                        {
                            convertedParameter[ParametersCounterValueUseDefaultValueParameterId] = false;
                            convertedParameter[ParametersCounterValueParameterId] = configParameter.Value;
                        }
                        convertedCounterParameters.Add(convertedParameter);
                    });
                    convertedCounter[ParametersCounterParameterId] = convertedCounterParameters;
                }
                convertedCounters.Add(convertedCounter);
            });
            return responseData;
        }
        #endregion
    }
}
