/*
 * A user message that prints to a console instead of showing a dialog. Info goes to standard
 * output, Warning and Error go to error output, and any other priority prints nothing.
 * WithException is the only builder call that changes state; the title, details, clipboard and
 * query calls return the same instance untouched, so call chains still work. Show returns null
 * because no answer is collected.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.ProjectPackager.Standalone;

public sealed class ConsoleUserMessage : IUserMessageExtended
{
    private readonly IConsole _console;
    private readonly MessagePriority _priority;
    private readonly string _message;
    private Exception _exception;

    public ConsoleUserMessage(IConsole console, MessagePriority priority, string message)
    {
        _console = console;
        _priority = priority;
        _message = message;
        _exception = null;
    }

    public IUserMessageExtended QueryUser(UserQuery query)
    {
        return this;
    }

    public bool? Show()
    {
        switch (_priority)
        {
            case MessagePriority.Info:
                _console.WriteLine(FormatMessage());
                break;

            case MessagePriority.Warning:
            case MessagePriority.Error:
                _console.WriteError(FormatMessage());
                break;
        }

        return null;
    }

    /// <summary>
    /// With message "Save failed" and an IOException "Disk full", this gives "Save
    /// failed\nIOException: Disk full"; with a null message it gives "Disk full (IOException)".
    /// </summary>
    private string FormatMessage()
    {
        return _exception == null
            ? _message
            : _message == null
                ? $"{_exception.Message} ({_exception.GetType().Name})"
                : $"{_message}\n{_exception.GetType().Name}: {_exception.Message}";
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
