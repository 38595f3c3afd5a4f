/*
 * Builds the tracing configuration once per process. In a serverless context it returns fixed
 * settings with tracing and logging on. Otherwise it binds packager-tracing.json beside the
 * assembly and environment variables to a Configuration.
 */
namespace UiPath.Packaging.E2ETracing;

using Microsoft.Extensions.Configuration;

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

public static class ConfigurationReader
{
	private const string ConfigFileName = "packager-tracing";
	private const string ServerlessEnvName = "UIPATH_SERVERLESS_CONTEXT";
	private const string ConfigSectionName = "TracingConfig";

	public static Configuration? GetConfiguration()
	{
		var serverlessContext = Environment.GetEnvironmentVariable(ServerlessEnvName);
		if(!string.IsNullOrWhiteSpace(serverlessContext))
		{
			// The serverless branch skips the file and the environment entirely, so these settings
			// cannot be overridden.
			return new()
			{
				ConnectionString = "InstrumentationKey=<instrumentation-key>;IngestionEndpoint=https://dc.applicationinsights.azure.com/;ApplicationId=<application-id>",
				Tracing = new() { Enabled = true },
				Logging = new() { Enabled = true, MinLogLevel = Microsoft.Extensions.Logging.LogLevel.Information }
			};
		}

		var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		var config = new ConfigurationBuilder()
						.SetBasePath(directory)
						.AddJsonFile($"{ConfigFileName}.json", optional: true, reloadOnChange: false);

		// Environment variables are added after the JSON file, so a value such as
		// TracingConfig__ConnectionString overrides the file's value.
		config.AddEnvironmentVariables();

		var configurationRoot = config.Build();

		var cfg = new Configuration();
		try
		{
			configurationRoot.GetSection(ConfigSectionName).Bind(cfg);
		}
		catch(Exception e)
		{
			// A bad value only logs a warning, and the defaults plus whatever was already bound
			// are returned.
			Trace.TraceWarning($"Failed to deserialize tracing configuration: {e.Message}");
		}

		// Logs the connection string's length, not its value.
		Trace.TraceInformation($"E2E: Serverless:{serverlessContext} Config:{cfg?.ConnectionString?.Length} {cfg?.Tracing?.Enabled} {cfg?.Logging?.Enabled}:{cfg?.Logging?.MinLogLevel}");

		return cfg;
	}

	/// <summary>
	/// Gets the configuration for tracing.
	/// </summary>
	public static Lazy<Configuration?> Configuration = new(() => GetConfiguration());
}
