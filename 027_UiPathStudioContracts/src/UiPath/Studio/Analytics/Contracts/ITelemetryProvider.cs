using System.Collections.Generic;

namespace UiPath.Studio.Analytics.Contracts
{
    public interface ITelemetryProvider
    {
        bool IsEnabled { get; }

        /// <summary>
        /// Reconfigures the analytics provider to use a new Telemetry Auth Token.
        /// Passing an empty/null token will disable the client
        /// </summary>
        void Configure(TelemetryOptions telemetryOptions);

        void FireEvent(string eventName,
            params (string key, object value)[] objects);

        void FireEvent(string eventName,
            IReadOnlyCollection<(string key, object value)> objects);

        void FireEvent(string eventName,
            IReadOnlyCollection <(string key, object value, bool useEventProperties)> objects);

        IAnalyticsContextBuilder GetContextBuilder();
    }
}
