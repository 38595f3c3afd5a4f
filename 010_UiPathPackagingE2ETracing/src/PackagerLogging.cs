/*
 * Wires Microsoft logging to an Azure Monitor OpenTelemetry exporter when the configuration
 * enables logging and supplies a connection string. StartLogging builds the factory and registers
 * a trace listener that forwards Trace output to it. It returns a handle whose disposal undoes
 * both.
 */
using System.Diagnostics;

using UiPath.OpenTelemetry;
using OpenTelemetry.Logs;
using OpenTelemetry.Resources;
using OpenTelemetry.Trace;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using Azure.Monitor.OpenTelemetry.Exporter;
using Azure.Core;

namespace UiPath.Packaging.E2ETracing;

/// <summary>
/// Provides access to packager OpenTelemetry configuration.
/// </summary>
public static class E2ELogginBuilderExtensions
{
	public static ILoggingBuilder AddE2ELogging(this ILoggingBuilder builder, ResourceBuilder resourceBuilder)
	{
		var config = ConfigurationReader.Configuration.Value;
		if(config?.Logging?.Enabled ?? false)
		{
			if(!string.IsNullOrWhiteSpace(config?.ConnectionString))
			{
				builder?.AddOpenTelemetry(logging =>
				{
					// Falls back to the default resource when the caller passes none.
					logging.SetResourceBuilder(resourceBuilder ?? ResourceBuilder.CreateDefault());
					logging.AddAzureMonitorLogExporter(options => options.ConnectionString = config.ConnectionString);
				});
			}
		}
		return builder;
	}
}

public static class PackagerLogging
{
	private class PackagerLogger : IOtelLogger
	{
		public TraceListener? TraceListener { get; set; }

		public ILoggerFactory? LoggerFactory { get; internal set; }

		public ValueTask DisposeAsync()
		{
			if(TraceListener != null)
			{
				// The listener is removed from Trace.Listeners before disposal, so later Trace
				// calls don't reach a disposed listener.
				Trace.Listeners.Remove(TraceListener);
				TraceListener.Dispose();
				TraceListener = null;
			}
			if(LoggerFactory != null)
			{
				LoggerFactory.Dispose();
				LoggerFactory = null;
			}
			return ValueTask.CompletedTask;
		}
	}

	public static IOtelLogger StartLogging(ResourceBuilder resourceBuilder)
	{
		var config = ConfigurationReader.Configuration.Value;
		// A handle is returned even when logging is off or setup fails, with both properties left
		// null, so disposing it does nothing.
		var logger = new PackagerLogger();

		try
		{
			if(config?.Logging?.Enabled ?? false)
			{
				if(!string.IsNullOrWhiteSpace(config?.ConnectionString))
				{
					var loggerFactory = LoggerFactory.Create(builder =>
					{
						builder.AddE2ELogging(resourceBuilder);
					}
					);

					var traceListener = new LoggerTraceListener(loggerFactory.CreateLogger<LoggerTraceListener>(), config.Logging);
					Trace.Listeners.Add(traceListener);

					logger.TraceListener = traceListener;
					logger.LoggerFactory = loggerFactory;
				}
			}
		}
		catch(Exception e)
		{
			// Setup errors are reported through Trace rather than thrown.
			Trace.TraceError(e.Message);
		}
		return logger;
	}
}
