/*
 * Immutable holder pairing a feature id with the read-only collection of ordering rules that
 * belong to it.
 */
using UiPath.Studio.App.Collections;
using UiPath.Studio.Contracts.Features;

namespace UiPath.Studio.App.Features;

public sealed class FeatureOrderingRules
{
    public FeatureOrderingRules(FeatureId feature, IReadOnlyCollection<OrderingRule> rules)
    {
        Feature = feature;
        Rules = rules;
    }

    public FeatureId Feature { get; }

    public IReadOnlyCollection<OrderingRule> Rules { get; }
}
