/*
 * Sets up process-wide tracing and logging and returns a main scope that owns them. Create starts
 * logging and the tracer host, opens the root activity and wraps all three in E2EScopeNetCore.
 * Disposing that scope ends the root activity and flushes the exporters within a timeout. SetMain
 * stores the scope in an async-local slot, and SetTraceListener can route Trace output to its
 * logger.
 */
namespace UiPath.Packaging.E2ETracing;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UiPath.OpenTelemetry;
using global::OpenTelemetry.Logs;
using global::OpenTelemetry.Resources;
using global::OpenTelemetry.Trace;
using Microsoft.Extensions.Logging;

public static class E2EMainScopeExtensions
{
	public static IE2EMainScope SetMain(this IE2EMainScope scope)
	{
		// The value flows to code and continuations started after this call on the same async
		// path, not to unrelated threads.
		MainE2EScope.MainScope.Value = scope;
		return scope;
	}

	public static IE2EMainScope SetTraceListener(this IE2EMainScope scope)
	{
		// A scope without a logger factory, such as the null scope, is returned unchanged.
		if(scope.LoggerFactory == null)
		{
			return scope;
		}

		var cfg = ConfigurationReader.Configuration.Value;
		if(cfg?.Logging?.Enabled ?? false)
		{
			var traceListner = new LoggerTraceListener(scope.LoggerFactory.CreateLogger<LoggerTraceListener>(), cfg.Logging);
			Trace.Listeners.Add(traceListner);
		}
		return scope;
	}
}

public static class MainE2EScope
{
	public static string MainName => Assembly.GetEntryAssembly()?.GetName()?.Name ?? Process.GetCurrentProcess().ProcessName;

	public static ResourceBuilder GetE2EResourceBuilder()
	{
		return ResourceBuilder.CreateEmpty().AddService(MainName);
	}

	public static IE2EMainScope Create(params string[] sources)
	{
		try
		{
			var startedAt = DateTime.UtcNow;
			// Ensures the package's own source is listened to. A null array becomes just that
			// name, and the name is appended only when it is missing.
			sources = sources == null
				? ["UiPath.Packager.E2ETracing"]
				: sources.Contains("UiPath.Packager.E2ETracing")
					? sources
					: sources.Concat(["UiPath.Packager.E2ETracing"]).ToArray();
			var resourceBuilder = GetE2EResourceBuilder();
			// Logging starts on the thread pool while the tracer is being built, and its Result is
			// waited on synchronously below.
			var logging = Task.Run(() => PackagerLogging.StartLogging(resourceBuilder));
			var tracerHost = PackagerTracing.StartTracer(builder =>
			{
				var processId = Process.GetCurrentProcess().Id;
				builder.SetResourceBuilder(resourceBuilder);
				builder.AddActivityStartProcessor(activity =>
				{
					activity.SetTag("ProcessId", processId);
				});
				// JobId is tagged only when JOB_KEY parses as a GUID.
				if(Guid.TryParse(Environment.GetEnvironmentVariable("JOB_KEY"), out var jobKey))
				{
					builder.AddActivityStartProcessor(activity =>
					{
						activity.SetTag("JobId", jobKey);
					});
				}
			}, sources);

			var name = MainName;
			var source = new ActivitySource("UiPath.Packager.E2ETracing");
			var main = EnvironmentExtensions.StartRootActivity(source, name);
			if(main != null)
			{
				// A child span backdated to startedAt records how long setup took, and it ends
				// immediately.
				using var activity = source.StartActivity("MainE2EScope.Create", ActivityKind.Internal, main.Context, startTime: startedAt);
				activity?.SetStatus(ActivityStatusCode.Ok);
			}
			return new E2EScopeNetCore(tracerHost, logging.Result, main);
		}
		catch(Exception e)
		{
			Trace.TraceError(e.Message);
		}
		// Any setup failure is only traced and yields a scope that does nothing, so callers never
		// get null.
		return new E2EScopeNull();
	}

	public static AsyncLocal<IE2EMainScope> MainScope = new AsyncLocal<IE2EMainScope>();
}

internal class E2EScopeNull : IE2EMainScope
{
	public Activity Activity => null;
	public void Dispose()
	{
	}
	public ILoggerFactory LoggerFactory => null;

	public void AddFinalDisposable(IAsyncDisposable asyncDisposable)
	{
	}

	public ValueTask DisposeAsync()
	{
		return default;
	}
}

/// <summary>
/// Collects instrumentation from managed code.
/// </summary>
public class E2EScopeNetCore : IE2EMainScope
{
	IActivityTracerHost _tracerHost;
	IOtelLogger _logging;
	Activity _activity;
	private bool _disposed;
	private List<IAsyncDisposable> _finalDisposables;

	public E2EScopeNetCore(IActivityTracerHost _tracerHost, IOtelLogger _logging, Activity _activity)
	{
		this._tracerHost = _tracerHost;
		this._logging = _logging;
		this._activity = _activity;
		_finalDisposables = new();
	}

	#region IE2EScope implementation
	public Activity Activity => _activity;
	public ILoggerFactory? LoggerFactory => _logging?.LoggerFactory;
	public void AddFinalDisposable(IAsyncDisposable asyncDisposable)
	{
		_finalDisposables.Add(asyncDisposable);
	}
	#endregion

	#region IDisposable Pattern

	public void Dispose()
	{
		if(_disposed)
		{
			return;
		}

		// Blocks on the async teardown so that sync callers get the same order and timeout.
		DisposeAsyncCore().AsTask().GetAwaiter().GetResult();

		_disposed = true;
		GC.SuppressFinalize(this);
	}

	public async ValueTask DisposeAsync()
	{
		if(_disposed)
		{
			return;
		}

		await DisposeAsyncCore().ConfigureAwait(false);

		_disposed = true;

		GC.SuppressFinalize(this);
	}

	private async ValueTask DisposeAsyncCore()
	{
		var flushTimeout = TimeSpan.FromMilliseconds(ConfigurationReader.Configuration.Value?.ShutdownFlushTimeoutMs ?? 5000);

		// Started first so that the final disposables run while the rest shuts down.
		var disposeFinalDisposables = DisposeFinalDisposables();

		Trace.Flush();

		// No starting pause is passed, so only totals are tagged and no delta.
		_activity?.AddGCInfo(GC.GetGCMemoryInfo());

		// May need to dispose listeners. Dispose one by one so that missing one doesn't stop the rest
		_activity?.Dispose();
		// The root activity ends before the tracer host is disposed, so it can still be exported.
		_activity = null;

		var tracerHostDisposeTask = ValueTask.CompletedTask;
		if(_tracerHost != null)
		{
			tracerHostDisposeTask = _tracerHost.DisposeAsync(flushTimeout);
			_tracerHost = null;
		}

		var loggingDisposeTask = ValueTask.CompletedTask;
		if(_logging != null)
		{
			loggingDisposeTask = _logging.DisposeAsync();
			_logging = null;
		}

		// Waits for all three disposals or the flush timeout, whichever comes first. With the 5000
		// ms default, shutdown waits about five seconds at most here.
		await Task.WhenAny(Task.WhenAll([
				tracerHostDisposeTask.AsTask(),
				loggingDisposeTask.AsTask(),
				disposeFinalDisposables
		]), Task.Delay(flushTimeout)).ConfigureAwait(false);
	}
	private async Task DisposeFinalDisposables()
	{
		try
		{
			// Failures from any disposable are swallowed, so this task always completes
			// successfully.
			await Task.WhenAll(_finalDisposables.Select(fd => fd.DisposeAsync().AsTask())).ConfigureAwait(false);
		}
		catch
		{
		}
	}
	#endregion
}
