/*
 * Holds two optional callbacks, one for when an activity starts and one for when it stops.
 */
using System;
using System.Diagnostics;

namespace UiPath.OpenTelemetry
{
    public class ActivityProcessor
    {
        public Action<Activity>? ActivityStarted { get; set; }

        public Action<Activity>? ActivityStopped { get; set; }
    }
}
