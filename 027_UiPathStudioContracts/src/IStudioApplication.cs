/*
 * Application lifetime: start with arguments, shut down, a busy flag, busy hooks, and loading and
 * argument-processing events.
 */
using System;

namespace UiPath.Studio.Contracts
{
    public interface IStudioApplication : ICommandLineArgumentsExposer, IDisposable
    {
        event EventHandler LoadingCompleted;

        event EventHandler ArgumentsProcessed;

        bool IsBusy { get; }

        void AddBusyHook(IBusyHook busyHook);

        void Shutdown();

        void Start(string[] args);
    }
}
