/*
 * Carries a boolean feature with its resolve state, sources and deferred unavailability reasons,
 * and converts straight to bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Contracts.Features;

public sealed record BooleanFeatureValue(bool Value, FeatureResolveState State, FeatureId Id, SourceId[] Sources, IEnumerable<Func<string>> NotAvailableReasons)
{
    /// <summary>
    /// Starts with no sources or reasons, and the state defaults to Unresolved.
    /// </summary>
    public BooleanFeatureValue(bool value, FeatureId id, FeatureResolveState state = FeatureResolveState.Unresolved)
        : this(value, state, id, Array.Empty<SourceId>(), Array.Empty<Func<string>>())
    {

    }

    public override string ToString()
        => $"Feature {Id}, Value {Value}, State {State}, Sources {string.Join(",", Sources.Select(s => s.ToString()))}";

    /// <summary>
    /// A null instance yields false instead of throwing.
    /// </summary>
    public static implicit operator bool(BooleanFeatureValue instance)
        => instance?.Value ?? false;
}
