/*
 * Creates console messages that share the injected console; each call returns a new
 * ConsoleUserMessage bound to the given priority and text.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;

namespace UiPath.Studio.ProjectPackager.Standalone;

public sealed class ConsoleMessageBoxService : IUserMessageService
{
    private readonly IConsole _console;

    public ConsoleMessageBoxService(IConsole console)
    {
        _console = console;
    }

    public IUserMessage NewMessage(MessagePriority priority, string message)
    {
        return new ConsoleUserMessage(_console, priority, message);
    }
}
