/*
 * Routes System.Diagnostics trace output into an ILogger. Each write is dropped while
 * SuppressTracing is active or when its level is below the configured minimum.
 * TraceEventLevelFilter reuses the same event-type-to-level mapping, so a listener and a filter
 * can rank events the same way.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;

namespace UiPath.Packaging.E2ETracing;

public class LoggerTraceListener : TraceListener
{
    private readonly ILogger<LoggerTraceListener> _logger;
    private readonly LoggingConfig _loggingConfig;

    public LoggerTraceListener(ILogger<LoggerTraceListener> logger, LoggingConfig loggingConfig)
    {
        _logger = logger;
        _loggingConfig = loggingConfig;
    }

    /// <summary>
    /// Plain writes carry no event type, so they are logged at DefaultWriteLevel, which is Debug.
    /// </summary>
    public override void Write(string? message)
    {
        if (ShouldLog(DefaultWriteLevel))
        {
            _logger.Log(DefaultWriteLevel, message);
        }
    }

    public override void WriteLine(string? message)
    {
        if (ShouldLog(DefaultWriteLevel))
        {
            _logger.Log(DefaultWriteLevel, message);
        }
    }

    public override void TraceEvent(TraceEventCache? eventCache, string source, TraceEventType eventType, int id, string? message)
    {
        var logLevel = MapTraceEventTypeToLogLevel(eventType);

        if (ShouldLog(logLevel))
        {
            _logger.Log(logLevel, message);
        }
    }

    /// <summary>
    /// The format and args go to the logger unformatted, so the logger does the formatting.
    /// </summary>
    public override void TraceEvent(TraceEventCache? eventCache, string source, TraceEventType eventType, int id, string? format, params object?[]? args)
    {
        var logLevel = MapTraceEventTypeToLogLevel(eventType);

        if (ShouldLog(logLevel))
        {
            _logger.Log(logLevel, format, args);
        }
    }

    /// <summary>
    /// With no LoggingConfig the minimum is Information, so Debug writes from Write and WriteLine
    /// are dropped.
    /// </summary>
    private bool ShouldLog(LogLevel logLevel)
    {
        return !SuppressTracing.IsSuppressed
            && logLevel >= (_loggingConfig?.MinLogLevel ?? LogLevel.Information);
    }

    private bool ShouldLog(TraceEventType eventType)
    {
        var logLevel = MapTraceEventTypeToLogLevel(eventType);
        return ShouldLog(logLevel);
    }

    /// <summary>
    /// Verbose maps to Debug. Any type not listed, such as Start, Stop or Transfer, falls back to
    /// Information.
    /// </summary>
    static internal LogLevel MapTraceEventTypeToLogLevel(TraceEventType eventType)
    {
        return eventType switch
        {
            TraceEventType.Critical => LogLevel.Critical,
            TraceEventType.Error => LogLevel.Error,
            TraceEventType.Warning => LogLevel.Warning,
            TraceEventType.Information => LogLevel.Information,
            TraceEventType.Verbose => LogLevel.Debug,
            _ => LogLevel.Information
        };
    }

    /// <summary>
    /// Computed once per instance from the shared mapping, so it stays equal to the level a Verbose
    /// TraceEvent gets.
    /// </summary>
    private readonly LogLevel DefaultWriteLevel = MapTraceEventTypeToLogLevel(TraceEventType.Verbose);
}

/// <summary>
/// Lets a trace event through only when its mapped level is at least the given minimum. With a
/// Warning minimum, Information events are rejected and Error events pass.
/// </summary>
public class TraceEventLevelFilter : TraceFilter
{
    private readonly LogLevel _minimumLevel;

    public TraceEventLevelFilter(LogLevel minimumLevel)
    {
        _minimumLevel = minimumLevel;
    }

    public override bool ShouldTrace(
        TraceEventCache? cache,
        string source,
        TraceEventType eventType,
        int id,
        string? formatOrMessage,
        object?[]? args,
        object? data1,
        object?[]? data)
    {
        var logLevel = LoggerTraceListener.MapTraceEventTypeToLogLevel(eventType);
        return logLevel >= _minimumLevel;
    }
}
