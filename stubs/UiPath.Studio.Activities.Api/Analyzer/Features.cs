// Stand-in for the activities API package: the feature query that the design API and the
// analyzer configuration answer, and the attribute that marks what a member needs.
namespace UiPath.Api
{
    public interface IHasFeature
    {
        bool HasFeature(string name);
    }
}

namespace UiPath.Api.Attributes
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class FeatureRequirementAttribute : Attribute
    {
        public FeatureRequirementAttribute(string feature)
        {
            Feature = feature;
        }

        public string Feature { get; }
    }
}
