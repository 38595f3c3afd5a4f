/*
 * Analytics provider that can also fire a named event with free-form key and value pairs.
 */
using UiPath.Studio.Analytics.Contracts;

namespace UiPath.Studio.Shared.Analytics.Contracts
{
    public interface ITelemetryProvider : IAnalyticsProvider
    {
        void FireEvent(string eventName, params (string key, object value)[] objects);
    }
}
