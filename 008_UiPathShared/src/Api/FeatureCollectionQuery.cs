/*
 * Answers feature-name queries against the set of values of a given type's public fields, which is
 * read once when the object is constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Api;

namespace UiPath.Shared.Api
{
    public class FeatureCollectionQuery : IHasFeature
    {
        private readonly HashSet<string> _allFeatures;

        public FeatureCollectionQuery( Type featureKeysType)
        {
            // GetValue(null) reads static fields, constants included, and each value is compared
            // by its ToString text, so duplicate values collapse into one entry.
            _allFeatures = featureKeysType.GetFields().Select(f => f.GetValue(null).ToString()).ToHashSet();
        }

        public bool HasFeature(string name) => _allFeatures.Contains(name);
    }
}
