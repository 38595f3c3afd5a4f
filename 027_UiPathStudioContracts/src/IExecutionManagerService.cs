/*
 * Coordinates execution. It exposes state and flags, checks and runs commands through
 * CanExecuteCommand and ProcessExecutionCommand, and raises error and state-change events.
 * Executors register against a project type T constrained to IProject and unregister by instance.
 */
using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IExecutionManagerService
    {
        event EventHandler<ErrorArgs> ErrorReceived;
        event EventHandler<ExecutionStateChangedEventArgs> ExecutionStateChanged;

        bool IsAvailable { get; }

        bool IsDebugging { get; }

        bool IsExecuting { get; }

        ExecutionState State { get; }

        string DocumentPath { get; }

        /// <summary>
        /// item defaults to null, so a command can be checked or run without a target.
        /// </summary>
        bool CanExecuteCommand(ExecutionCommand command, object item = null);

        Task ProcessExecutionCommand(ExecutionCommand command, object item = null);

        void RegisterExecutor<T>(IExecutionService executor) where T : IProject;

        void UnregisterExecutor(IExecutionService executor);
    }
}
