/*
 * Contracts for running command-line invocations. Handlers are registered with the service; each
 * handler has a Selector, usage and help text, and a TryExecute that takes the arguments plus an
 * execution context and returns an exit code and a message. The context holds typed key-value
 * pairs that can be read from the console, enumerated as strings and written back out.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface ICommandLineExecuteResult
    {
        int ExitCode { get; }
        string Message { get; }
    }

    public interface ICommandLineExecutionContext
    {
        void ReadFromConsole();

        void SetValue<T>(string key, T value);
        bool TryGetValue<T>(string key, out T value);
        void WriteToConsole();

        /// <summary>
        /// Yields every stored pair as string key and string value, whatever type it was stored
        /// with.
        /// </summary>
        IEnumerable<(string key, string value)> EnumerateContent();
    }

    public interface ICommandLineHandler : ICommandLineUsage
    {
        string Selector { get; }

        Task<ICommandLineExecuteResult> TryExecute(string[] args, ICommandLineExecutionContext executionContext);
    }

    public interface ICommandLineService
    {
        ICommandLineExecutionContext ExecutionContext { get; }
        void Register(ICommandLineHandler handler);
        Task<ICommandLineExecuteResult> TryExecute(string[] args);
    }

    public interface ICommandLineUsage
    {
        string GetCommandLineUsage();

        string GetGenericHelp();
    }

    public interface ICommandLineArgumentsExposer
    {
        string[] Arguments { get; }
    }
}
