/*
 * Pairs a feature id with two predicates over T, one meant for when that feature is enabled and
 * one for when it is disabled; it only stores them.
 */
using UiPath.Studio.Contracts.Features;

namespace UiPath.Studio.App.Features;

public sealed class FeatureAssociatedFilter<T>
{
    public FeatureAssociatedFilter(FeatureId featureId, Predicate<T> featureEnabled, Predicate<T> featureDisabled)
    {
        FeatureId = featureId;
        FeatureEnabledPredicate = featureEnabled;
        FeatureDisabledPredicate = featureDisabled;
    }

    public FeatureId FeatureId { get; }

    public Predicate<T> FeatureEnabledPredicate { get; }

    public Predicate<T> FeatureDisabledPredicate { get; }
}
