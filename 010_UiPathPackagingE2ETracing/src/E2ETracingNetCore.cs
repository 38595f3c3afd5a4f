namespace UiPath.Packaging.E2ETracing;

using System.Diagnostics;

using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Collects instrumentation from managed code.
/// </summary>
internal class E2ETracingNetCore : IE2ETracing
{
	public required ActivitySource Source { get; init; }

	#region IE2ETracing Methods

	/// <summary>
	/// Traces the given sync action using an activity to collect resource consumption stats about it.
	/// </summary>
	/// <param name="activityName">Use this to have a custom name for the activity to trace.</param>
	/// <param name="action">Sync function that is to be traced</param>
	public void TraceActivity(string activityName, Action<Activity> action)
	{
		using var _ = TraceActivity(activityName);
		try
		{
			action(_.Activity);
		}
		catch(Exception e)
		{
			SetException(_, e);
			throw;
		}
	}

	/// <summary>
	/// Traces the given sync action using an activity to collect resource consumption stats about it.
	/// </summary>
	/// <param name="activityName">Use this to have a custom name for the activity to trace.</param>
	/// <param name="action">Sync function that is to be traced</param>
	public T TraceActivity<T>(string activityName, Func<Activity, T> action)
	{
		using var _ = TraceActivity(activityName);
		try
		{
			return action(_.Activity);
		}
		catch(Exception e)
		{
			SetException(_, e);
			throw;
		}
	}

	/// <summary>
	/// Traces the given async task using an activity to collect resource consumption stats about it.
	/// </summary>
	/// <param name="activityName">Use this to have a custom name for the activity to trace.</param>
	/// <param name="action">Async method that is to be traced</param>
	public async Task TraceActivity(string activityName, Func<Activity, Task> action)
	{
		using var scope = TraceActivity(activityName);
		try
		{
			await action(scope.Activity);
		}
		catch(Exception e)
		{
			SetException(scope, e);
			throw;
		}
	}

	/// <summary>
	/// Traces the given async task using an activity to collect resource consumption stats about it and returns a value.
	/// </summary>
	/// <typeparam name="T">The return type of the task</typeparam>
	/// <param name="activityName">Use this to have a custom name for the activity to trace.</param>
	/// <param name="action">Async method that is to be traced</param>
	public async Task<T> TraceActivity<T>(string activityName, Func<Activity, Task<T>> action)
	{
		using var scope = TraceActivity(activityName);
		try
		{
			return await action(scope.Activity);
		}
		catch(Exception e)
		{
			SetException(scope, e);
			throw;
		}
	}

	private void SetException(IE2EScope scope, Exception ex)
	{
		if(scope.Activity?.Status == ActivityStatusCode.Unset)
		{
			scope.Activity.SetStatus(ActivityStatusCode.Error, ex.Message);
		}
	}

	#endregion

	public IE2EScope TraceActivity(string activityName)
	{
		return new E2EActivityScopeNetCore(Source.StartActivity(activityName, ActivityKind.Internal));
	}

	internal class E2EActivityScopeNetCore : IE2EScope
	{
		private static long _gcReportedIndex;

		private Activity _activity;
		private TimeSpan _beforePausedDuration;
		private bool _disposed;

		public E2EActivityScopeNetCore(Activity activity)
		{
			_activity = activity;
			if(_activity != null)
			{
				_beforePausedDuration = GC.GetTotalPauseDuration();
			}
		}

		#region IE2EScope implementation
		public Activity Activity => _activity;
		#endregion

		#region IDisposable Pattern
		public void Dispose()
		{
			if(_disposed)
			{
				return;
			}
			if(_activity != null)
			{
				var gcNow = GC.GetGCMemoryInfo();
				var pausedNow = GC.GetTotalPauseDuration();
				var gcReportedIndex = _gcReportedIndex;
				var thisPaused = pausedNow - _beforePausedDuration;
				if(gcNow.Index > gcReportedIndex && gcReportedIndex == Interlocked.CompareExchange(ref _gcReportedIndex, gcNow.Index, gcReportedIndex))
				{
					if(thisPaused.TotalMilliseconds > 10 ||
						gcNow.Generation >= 1 ||
						gcNow.PromotedBytes > 10 * 1024 * 1024)
					{
						// Only once per GC and only when some threshold reached
						_activity.AddGCInfo(gcNow, _beforePausedDuration);
					}
				}
			}
			_activity?.Dispose();
			_disposed = true;
			GC.SuppressFinalize(this);
		}

		public ValueTask DisposeAsync()
		{
			Dispose();
			return ValueTask.CompletedTask;
		}
		#endregion
	}
}
