/*
 * A user message that becomes a single log entry instead of a dialog. Show timestamps the entry
 * with local time and maps the priority to a log level, with unknown priorities going to Trace.
 * When an exception was attached, only its message is logged and the message text is dropped.
 * Title, details, clipboard and query calls return the same instance unchanged.
 */
using UiPath.Models;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Logs;
using LogEventArgs = UiPath.Studio.Contracts.Logs.LogEventArgs;

namespace UiPath.Studio.ProjectPackager.Standalone;

public sealed class LoggerUserMessage : IUserMessageExtended
{
    private readonly IOutputLoggerService _logger;
    private readonly MessagePriority _priority;
    private readonly string _message;
    private Exception _exception;

    public LoggerUserMessage(IOutputLoggerService logger, MessagePriority priority, string message)
    {
        _logger = logger;
        _priority = priority;
        _message = message;
    }

    public IUserMessageExtended QueryUser(UserQuery query)
    {
        return this;
    }

    public bool? Show()
    {
        // The exception's message wins when WithException was called; otherwise the constructor's
        // message is logged.
        _logger.Log(new LogEventArgs(DateTime.Now, _exception?.Message ?? _message, _priority switch
        {
            MessagePriority.Info => LogLevel.Information,
            MessagePriority.Warning => LogLevel.Warning,
            MessagePriority.Error => LogLevel.Error,
            _ => LogLevel.Trace
        }));

        return null;
    }

    /// <inheritdoc />
    public IUserMessageExtended WithCopyToClipboard()
    {
        return this;
    }

    /// <inheritdoc />
    public IUserMessageExtended WithDetails(string details)
    {
        return this;
    }

    /// <inheritdoc />
    public IUserMessageExtended WithException(Exception exception)
    {
        // A later call replaces any earlier exception.
        _exception = exception;

        return this;
    }

    /// <inheritdoc />
    public IUserMessageExtended WithTitle(string title)
    {
        return this;
    }
}
