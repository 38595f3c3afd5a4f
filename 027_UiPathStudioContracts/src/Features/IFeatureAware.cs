/*
 * Exposes the FeatureId an object is tied to as one read-only property.
 */
namespace UiPath.Studio.Contracts.Features
{
    public interface IFeatureAware
    {
        FeatureId Feature { get; }
    }
}
