/*
 * Holds an intermediate feature result whose unavailability reasons start empty and are appended
 * through the exposed mutable list.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.Contracts.Features;

public sealed record PartialFeatureValue<T>(T Value, FeatureResolveState State, SourceId[] Sources)
{
    private readonly List<Func<string>> notAvailableReasons = new();      
    public List<Func<string>> NotAvailableReasons => notAvailableReasons;
}
