/*
 * Typed form of the Analyzer governance policy, filled by AnalyzerRulesProcessor and also
 * serializable with Newtonsoft. It is a top-level config with an edit flag, a path to an external
 * rules file, and embedded lists of rule and counter entries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Studio.Governance.Models;

namespace UiPath.Analyzer.Shared.Governance.Models
{
    [Serializable]
    [GovernanceCategory("Analyzer")]
    public sealed class GovernanceAnalyzerConfig : GovernanceCategoryConfig
    {
        public const string CurrentVersion = "1.0";
        public bool AllowEdit { get; set; }
        public string ReferencedRulesConfigFile { get; set; }
        /// <summary>
        /// Derived from the path and never serialized; a null path and an empty path both count as
        /// no file.
        /// </summary>
        [JsonIgnore]
        public bool HasReferencedRulesConfigFile => !string.IsNullOrEmpty(ReferencedRulesConfigFile);

        public GovernanceRulesConfig EmbeddedRulesConfig { get; set; }

        public GovernanceAnalyzerConfig() : base()
        {
            // Stamps every new instance with CurrentVersion.
            Metadata = new ConfigMetadata(CurrentVersion);
        }
    }

    [Serializable]
    public sealed class GovernanceCounterEntry
    {
        public string Id { get; set; }
        public bool? IsEnabled { get; set; }
        public List<GovernanceParameterEntry> Parameters { get; set; }

        /// <summary>
        /// Write-only alias: JSON that carries CounterId fills Id, but this name is never written
        /// out.
        /// </summary>
        [JsonProperty("CounterId")]
        private string CounterId { set => Id = value; }
    }

    [Serializable]
    public sealed class GovernanceParameterEntry
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [Serializable]
    public sealed class GovernanceRuleEntry
    {
        public string Id { get; set; }
        public bool? IsEnabled { get; set; }
        public List<GovernanceParameterEntry> Parameters { get; set; }

        /// <summary>
        /// Serialized by enum name instead of by number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public System.Diagnostics.TraceLevel? ErrorLevel { get; set; }

        [JsonProperty("RuleId")]
        private string RuleId { set => Id = value; }
    }

    [Serializable]
    public sealed class GovernanceRulesConfig
    {
        /// <summary>
        /// Get-only and created in the constructor, so Newtonsoft adds into the existing lists and
        /// the processor can add without null checks.
        /// </summary>
        public List<GovernanceRuleEntry> Rules { get; }

        public List<GovernanceCounterEntry> Counters { get; }

        public GovernanceRulesConfig()
        {
            Rules = [];
            Counters = [];
        }
    }
}
