/*
 * Wraps a WPF dispatcher. It offers awaitable invocation of actions, functions and async
 * functions, synchronous and queued invocation with priority overloads, an unhandled exception
 * event, a thread check and frame pushing.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace UiPath.Studio.Shared.MVVM.Services
{
    public interface IDispatcherService
    {
        Task InvokeAsync(Action action);

        Task InvokeAsync(Delegate method, params object[] args);

        Task<T> InvokeAsync<T>(Func<T> func);

        Task<T> InvokeAsync<T>(Func<Task<T>> func);

        Task InvokeAsync(Func<Task> func);

        void Invoke(Action action, bool onlyInvokeWhenNoAccess = true);

        void BeginInvoke(Action action, bool onlyBeginInvokeWhenNoAccess = true);
        void BeginInvoke(Action action, DispatcherPriority priority);

        event DispatcherUnhandledExceptionEventHandler DispatcherUnhandledException;

        void Invoke(Action action, DispatcherPriority priority);

        bool CurrentThreadIsDispatcher();

        void EnsureConfigurationContext();

        /// <summary>
        /// Takes a DispatcherFrame, as the WPF dispatcher does to run a nested message loop.
        /// </summary>
        void PushFrame(DispatcherFrame frame);
    }
}
