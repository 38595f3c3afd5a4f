/*
 * Generic feature value of any type, carrying resolve state, sources and deferred unavailability
 * reasons.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Features;

public sealed record FeatureValue<T>(T Value, FeatureResolveState State, FeatureId Id, SourceId[] Sources, IEnumerable<Func<string>> NotAvailableReasons);
