/*
 * Marks a class with the one FeatureId it belongs to, which is read back through the Feature
 * property.
 */
using System;

namespace UiPath.Studio.Contracts.Features
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FeatureAttribute : Attribute
    {
        public FeatureAttribute(FeatureId feature)
        {
            Feature = feature;
        }

        public FeatureId Feature { get; }
    }
}
