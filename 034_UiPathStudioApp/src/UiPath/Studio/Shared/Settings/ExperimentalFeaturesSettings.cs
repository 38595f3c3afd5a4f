/*
 * Keeps on/off choices for features by name, alongside a read-only table of per-feature defaults
 * that is currently empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace UiPath.Studio.Shared.Settings
{
    public sealed class ExperimentalFeaturesSettings
    {
        public static readonly ReadOnlyDictionary<string, ExperimentalFeaturesConfig> DefaultExperimentalFeatures =
            new ReadOnlyDictionary<string, ExperimentalFeaturesConfig>(
                new Dictionary<string, ExperimentalFeaturesConfig>
                {
                });

        /// <summary>
        /// Starts empty; a feature missing here has no stored choice.
        /// </summary>
        public Dictionary<string, bool> ExperimentalFeaturesDictionary { get; set; } = new Dictionary<string, bool>();
    }

    /// <summary>
    /// Per-feature defaults and availability, kept separately for community and enterprise
    /// editions.
    /// </summary>
    public sealed class ExperimentalFeaturesConfig
    {
        public bool CommunityDefault { get; set; }

        public bool EnterpriseDefault { get; set; }

        public bool EnabledOnCommunity { get; set; }

        public bool EnabledOnEnterprise { get; set; }
    }
}
