/*
 * Defines a disposable executor that starts from an ExecutionConfig and supports stepping, break,
 * continue, restart, stop and breakpoints, with state and error events. Break, ToggleBreakpoint
 * and ShowBreakpoints are synchronous, and the rest return tasks.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Contracts
{
    public interface IExecutionService : IDisposable
    {
        event EventHandler<ExecutionStateChangedEventArgs> ExecutionStateChanged;
        event EventHandler<ErrorArgs> ErrorReceived;

        Task StartExecution(ExecutionConfig config);
        Task StepInto();
        Task StepOver();
        Task StepOut();

        void Break();
        Task GoToExecutionPointAsync();
        Task RestartFromTop();
        /// <summary>
        /// action defaults to ContinueAction.Continue.
        /// </summary>
        Task Continue(ContinueAction action = ContinueAction.Continue);
        Task Stop();

        void ToggleBreakpoint();
        void ShowBreakpoints();
    }
}
