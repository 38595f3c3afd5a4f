/*
 * Starts the process root activity and can continue a trace handed over through the TRACE_ID and
 * SPAN_ID environment variables. It also tags activities with environment variables whose names
 * match wildcard patterns.
 */
namespace UiPath.Packaging.E2ETracing;

using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

public static class EnvironmentExtensions
{
	public static Activity StartRootActivity(ActivitySource source, string activityName)
	{
		var traceId = Environment.GetEnvironmentVariable("TRACE_ID");
		var spanId = Environment.GetEnvironmentVariable("SPAN_ID");

		Activity activity = null;
		// Both IDs must be present and parse as W3C hex IDs, 32 characters for the trace and 16
		// for the span. Otherwise the activity starts without that remote parent.
		if(!string.IsNullOrWhiteSpace(traceId) && !string.IsNullOrWhiteSpace(spanId) && TryParseTraceId(traceId, out var activityTraceId) && TryParseSpanId(spanId, out var activitySpanId))
		{
			// Marks the parent as remote and recorded, so the root becomes a child in the caller's
			// trace.
			var activityContext = new ActivityContext(activityTraceId, activitySpanId, ActivityTraceFlags.Recorded, null, true);
			activity = source.StartActivity(activityName, ActivityKind.Internal, activityContext);
		}
		else
		{
			activity = source.StartActivity(activityName, ActivityKind.Internal);
		}

		// StartActivity returns null when no listener samples this source, so tags are only set on
		// a real activity.
		if(activity != null)
		{
			activity.SetTag("ProcessName", Process.GetCurrentProcess().ProcessName);
			var cfg = ConfigurationReader.Configuration.Value;
			if(cfg != null)
			{
				activity.AddEnvironmentValueTags(cfg.KeysOfInterest);
			}
		}
		Trace.TraceInformation($"E2E:{activityName} {Process.GetCurrentProcess().ProcessName} ParentId:{traceId}:{spanId} Id:{activity?.Id}");

		return activity;
	}

	public static Activity AddEnvironmentValueTags(this Activity activity, params string[] variables)
	{
		// compile patterns to regular expressions
		var regexes = variables.Select(pattern => new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Compiled)).ToList();

		// write selected variables
		var variablesToWrite = Environment.GetEnvironmentVariables().Cast<DictionaryEntry>().Select(e => new { Key = e.Key as string, Value = e.Value as string }).Where(e => !string.IsNullOrWhiteSpace(e.Value) && !string.IsNullOrWhiteSpace(e.Key));

		// find the matching patterns
		foreach(var variable in variablesToWrite)
		{
			foreach(var regex in regexes)
			{
				var match = regex.Match(variable.Key);
				if(match.Success)
				{
					activity.SetTag($"env:{variable.Key}", variable.Value);
					// Stops at the first matching pattern, so each variable is tagged at most
					// once.
					break;
				}
			}
		}
		return activity;
	}

	#region Internal helpers
	internal static bool TryParseTraceId(string traceId, out ActivityTraceId activityTraceId)
	{
		try
		{
			activityTraceId = ActivityTraceId.CreateFromString(traceId);
			return true;
		}
		catch(Exception)
		{
			activityTraceId = default;
			return false;
		}
	}

	internal static bool TryParseSpanId(string spanId, out ActivitySpanId activitySpanId)
	{
		try
		{
			activitySpanId = ActivitySpanId.CreateFromString(spanId);
			return true;
		}
		catch(Exception)
		{
			activitySpanId = default;
			return false;
		}
	}
	#endregion
}
