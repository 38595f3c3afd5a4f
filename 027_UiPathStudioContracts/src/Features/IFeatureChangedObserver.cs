/*
 * Callback that receives a single bool telling whether a feature is present.
 */
namespace UiPath.Studio.Contracts.Features
{
    public interface IFeatureChangedObserver
    {
        void HandleHasFeature(bool hasFeature);
    }
}
