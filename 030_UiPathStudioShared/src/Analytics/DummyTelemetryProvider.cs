/*
 * A do-nothing telemetry provider for when no real one exists. It reports itself disabled, ignores
 * FireEvent and answers every TrackEvent with a completed true, so TrackActionAsync reports
 * success although nothing was recorded.
 */
using System.Threading.Tasks;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Shared.Analytics.Contracts;
using ITelemetryProvider = UiPath.Studio.Shared.Analytics.Contracts.ITelemetryProvider;

namespace UiPath.Studio.Shared.Analytics
{
    public class DummyTelemetryProvider : ITelemetryProvider
    {
        public bool IsEnabled => false;

        public void FireEvent(string eventName, params (string key, object value)[] objects)
        {
        }

        public Task<bool> TrackEvent(AnalyticsEvents evt, AnalyticsPropertiesDictionary extraProperties)
        {
            return Task.FromResult(true); 
        }
    }
}
