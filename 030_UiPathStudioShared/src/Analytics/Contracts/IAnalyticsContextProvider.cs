/*
 * Contract for a source that supplies an AnalyticsContext to the analytics side.
 */
using UiPath.Studio.Analytics.Contracts;

namespace UiPath.Studio.Shared.Analytics.Contracts
{
    /// <summary>
    /// An interface for providing information to the analytics provider, interested in a statefull environment
    /// </summary>
    public interface IAnalyticsContextProvider
    {
        AnalyticsContext GetAnalyticsContext();
    }
}
