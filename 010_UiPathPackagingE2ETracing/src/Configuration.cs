/*
 * ConfigurationReader binds these settings. Logging and tracing start disabled, and logging only
 * exports when ConnectionString is also set.
 */
namespace UiPath.Packaging.E2ETracing;

using Microsoft.Extensions.Logging;

public class LoggingConfig
{
	public bool Enabled { get; set; } = false;
	public LogLevel MinLogLevel { get; set; } = LogLevel.Information;
}

public class TracingConfig
{
	public bool Enabled { get; set; } = false;
}

public class Configuration
{
	public string? ConnectionString { get; set; } = null;
	public int ShutdownFlushTimeoutMs { get; set; } = 5000;
	/// <summary>
	/// Wildcard patterns of environment variable names that are copied as tags onto the root
	/// activity.
	/// </summary>
	public string[] KeysOfInterest { get; set; } = [];

	public LoggingConfig? Logging { get; set; } = new();
	public TracingConfig? Tracing { get; set; } = new();
}
