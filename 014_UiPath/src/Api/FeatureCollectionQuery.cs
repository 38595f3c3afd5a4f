/*
 * Answers whether a name is a feature by checking it against the values of a type's public fields,
 * read once at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Api;
public sealed class FeatureCollectionQuery : IHasFeature
{
    private readonly HashSet<string> _allFeatures;

    /// <summary>
    /// Each field is read with a null target and turned into a string, so every public field must
    /// be static and non-null.
    /// </summary>
    public FeatureCollectionQuery(Type featureKeysType) =>
        _allFeatures = featureKeysType.GetFields().Select(f => f.GetValue(null).ToString()).ToHashSet();

    public bool HasFeature(string name) => _allFeatures.Contains(name);
}
