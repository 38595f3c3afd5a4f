/*
 * Tags an activity with garbage-collector and process memory figures, recording heap, pause and
 * CPU usage when a traced scope ends.
 */
namespace UiPath.Packaging.E2ETracing;

using UiPath.OpenTelemetry;

using System;
using System.Diagnostics;

public static class ActivityGCExtenssions
{
	/// <summary>
	/// Adds GC info to the activity tracer.
	/// </summary>
	public static Activity AddGCInfo (this Activity activity, GCMemoryInfo gcNow, TimeSpan pausedBefore = default)
	{
		try
		{
			var pausedNow = GC.GetTotalPauseDuration();
			using var process = Process.GetCurrentProcess();
			// Byte counts are divided by 1048576 with integer division, so 3,500,000 heap bytes
			// become a tag of 3 MB.
			activity?.SetTags(new()
			{
				{ "gc.heap.size.mb", gcNow.HeapSizeBytes / 1048576 },
				{ "gc.promoted.mb", gcNow.PromotedBytes / 1048576 },
				{ "gc.paused.total.ms", pausedNow.TotalMilliseconds },
				{ "gc.paused.percentage", gcNow.PauseTimePercentage },
				{ "process.workingset.mb", process.WorkingSet64 / 1048576 },
				{ "process.private.mb", process.PrivateMemorySize64 / 1048576 },
				{ "process.totalprocessor.ms", process.TotalProcessorTime.TotalMilliseconds }
			});
			// Callers that pass no starting pause get no delta tag.
			if (pausedBefore != default)
			{
				activity?.SetTag("gc.paused.delta.ms", (pausedNow - pausedBefore).TotalMilliseconds);
			}
		}
		catch
		{
		}
		return activity;
	}
}
