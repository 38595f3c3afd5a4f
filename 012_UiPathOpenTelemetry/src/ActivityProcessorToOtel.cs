/*
 * Adapts an ActivityProcessor's optional start and stop callbacks to OpenTelemetry's processor
 * base class. A callback that is not set turns that event into a no-op, so an instance built with
 * no callbacks processes nothing.
 */
using System.Diagnostics;
using OpenTelemetry;
using OpenTelemetry.Trace;

namespace UiPath.OpenTelemetry
{
    internal sealed class ActivityProcessorToOtel(ActivityProcessor activityProcessor)
        : BaseProcessor<Activity>
    {
        private readonly ActivityProcessor _activityProcessor = activityProcessor;

        public override void OnStart(Activity data)
        {
            _activityProcessor.ActivityStarted?.Invoke(data);
        }

        public override void OnEnd(Activity data)
        {
            _activityProcessor.ActivityStopped?.Invoke(data);
        }
    }
}
