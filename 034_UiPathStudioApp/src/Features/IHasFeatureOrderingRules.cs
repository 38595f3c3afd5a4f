/*
 * Gives a settable, read-only collection of feature ordering rules.
 */
using System.Collections.Generic;

namespace UiPath.Studio.App.Features;

public interface IHasFeatureOrderingRules
{
    IReadOnlyCollection<FeatureOrderingRules> FeatureSortingRules { get; set; }
}
