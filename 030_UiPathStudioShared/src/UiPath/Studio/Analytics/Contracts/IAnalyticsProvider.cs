/*
 * Core analytics contract: send an event with its properties, getting a boolean result
 * asynchronously, and report whether tracking is enabled.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Analytics.Contracts
{
    public interface IAnalyticsProvider
    {
        Task<bool> TrackEvent(AnalyticsEvents evt, AnalyticsPropertiesDictionary extraProperties);

        bool IsEnabled { get; }
    }
}
