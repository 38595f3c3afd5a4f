/*
 * Dispatches command-line arguments to handlers in registration order. The first non-null result
 * wins. When none matches, it prints every handler's usage and returns UnknownCommand.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.CommandLine;

public sealed class CommandLineService : ICommandLineService
{
    private readonly List<ICommandLineHandler> _handlers = new();
    private readonly IConsole _console;

    public CommandLineService(ICommandLineExecutionContext executionContext, IConsole console)
    {
        ExecutionContext = executionContext;
        _console = console;
    }

    public ICommandLineExecutionContext ExecutionContext { get; }

    public void Register(ICommandLineHandler handler)
    {
        _handlers.Add(handler);
    }

    /// <inheritdoc/>
    public async Task<ICommandLineExecuteResult> TryExecute(string[] args)
    {
        // The execution context is read before any handler runs. It is written back only when a
        // handler produces a result.
        ExecutionContext.ReadFromConsole();
        foreach (var handler in _handlers)
        {
            var result = await handler.TryExecute(args, ExecutionContext);
            if (result != null)
            {
                ExecutionContext.WriteToConsole();
                return result;
            }
        }

        // With no handlers registered, nothing is printed and the result is still UnknownCommand.
        foreach (var handler in _handlers)
        {
            _console.WriteLine(handler.GetCommandLineUsage());
        }

        return CommandLineExecuteResult.UnknownCommand;
    }
}
