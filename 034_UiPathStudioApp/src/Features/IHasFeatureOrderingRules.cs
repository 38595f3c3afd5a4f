using System.Collections.Generic;
using UiPath.Studio.App.Features.Interfaces;

namespace UiPath.Studio.App.Features;

public interface IHasFeatureOrderingRules
{
    IReadOnlyCollection<FeatureOrderingRules> FeatureSortingRules { get; set; }
}
