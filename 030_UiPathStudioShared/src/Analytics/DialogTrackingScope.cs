/*
 * Measures how long a dialog stays open and how it was closed, and reports both when the scope is
 * disposed. Construction stamps the UTC start time. Dispose starts TrackDialogClosed without
 * waiting for it, and that method sends Interaction_DialogFinished and then a Timing event
 * carrying the elapsed milliseconds.
 */
using System;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Analytics.Contracts;

namespace UiPath.Studio.Shared.Analytics
{
    public class DialogTrackingScope : IDisposable
    {
        /// <summary>
        /// Set true for OK or false for Cancel before disposal; if it is left null, the close
        /// method is left out of the event.
        /// </summary>
        public bool? Result { get; set; } = null;

        readonly DateTime _dialogStartTime;
        readonly string _dialogName;
        readonly IAnalyticsProvider _analyticsProvider;

        public DialogTrackingScope(IAnalyticsProvider analyticsProvider, string dialogName)
        {
            _dialogName = dialogName;
            _analyticsProvider = analyticsProvider;
            _dialogStartTime = DateTime.UtcNow;
        }

        public void Dispose()
        {
            // Returns at once; a faulted task, such as one from a null provider, is only traced.
            TrackDialogClosed().ContinueWith(t => t.Exception.Trace("Track Dialog"), TaskContinuationOptions.OnlyOnFaulted);
        }

        async Task TrackDialogClosed()
        {
            // Without a dialog name neither event is sent.
            if (string.IsNullOrEmpty(_dialogName))
                return;

            AnalyticsPropertiesDictionary analyticsProperties = new AnalyticsPropertiesDictionary();
            analyticsProperties[AnalyticsEventsProperties.DialogName] = _dialogName;
            if (Result.HasValue)
                analyticsProperties[AnalyticsEventsProperties.DialogCloseMethod] = Result.Value ? "OK" : "Cancel";

            await _analyticsProvider.TrackEvent(AnalyticsEvents.Interaction_DialogFinished, analyticsProperties);

            AnalyticsPropertiesDictionary timingAnalyticsProperties = new AnalyticsPropertiesDictionary();
            // Taken only after the first event has been awaited, so it includes that call's time.
            // A dialog open for 1.5 s gives about "1500", formatted in the current culture and
            // possibly with a fraction.
            var duration = (DateTime.UtcNow - _dialogStartTime).TotalMilliseconds;
            timingAnalyticsProperties[AnalyticsEventsProperties.TimingDialogDuration] = duration.ToString();
            timingAnalyticsProperties[AnalyticsEventsProperties.DialogName] = _dialogName;

            await _analyticsProvider.TrackEvent(AnalyticsEvents.Timing, timingAnalyticsProperties);
        }
    }
}
