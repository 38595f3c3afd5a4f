/*
 * Maps a Type to the FeatureId it requires, through a setter and a getter.
 */
using System;

namespace UiPath.Studio.Contracts.Features
{
    public interface ITypeToFeatureRegistry
    {
        FeatureId GetRequiredFeature(Type type);
        
        void SetRequiredFeature(Type type, FeatureId feature);
    }
}
