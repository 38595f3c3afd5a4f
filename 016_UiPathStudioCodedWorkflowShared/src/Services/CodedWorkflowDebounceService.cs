/*
 * Delays each named action and restarts the delay whenever the same name is registered again, so
 * within the delay window earlier registrations under one name are dropped in favour of the
 * latest. A dictionary keyed by action name holds one cancellation source per pending action, all
 * guarded by one lock; registering cancels and replaces the previous source, and unregistering
 * cancels and removes it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Services;

public class CodedWorkflowDebounceService : ICodedWorkflowDebounceService
{
    private readonly Dictionary<string, CancellationTokenSource> _cancellationTokenSources = new();
    private readonly object _lock = new();
    private readonly TimeSpan _defaultDebounceTime = TimeSpan.FromSeconds(1);

    /// <summary>
    /// Wraps the action in the generic overload with an ignored object parameter set to null.
    /// </summary>
    public void RegisterDebouncedAction(string actionName, Func<Task> action, TimeSpan? delay = null)
        => RegisterDebouncedAction<object>(actionName, async _ =>
        {
            await action();
            return;
        }, null, delay);
    /// <summary>
    /// Example: registering "save" at 0 ms and again at 500 ms with the default 1 s delay cancels
    /// the first delay, so the action runs once, about 1.5 s after the first call. The entry stays
    /// in the dictionary after the action runs until it is unregistered.
    /// </summary>
    public void RegisterDebouncedAction<T>(string actionName, Func<T, Task> action, T parameter, TimeSpan? delay = null)
    {
        CancellationToken token;
        lock (_lock)
        {
            if (_cancellationTokenSources.ContainsKey(actionName))
            {
                // Cancelling the old source ends its pending delay as canceled, so that
                // continuation skips its action.
                _cancellationTokenSources[actionName].Cancel();
                _cancellationTokenSources[actionName].Dispose();
            }

            _cancellationTokenSources[actionName] = new CancellationTokenSource();
            token = _cancellationTokenSources[actionName].Token;
        }

        // Not awaited: the call returns at once and the action runs in a continuation after the
        // delay.
        Task.Delay(delay ?? _defaultDebounceTime, token)
            .ContinueWith(async t =>
            {
                if (!t.IsCanceled)
                {
                    await action(parameter);
                }
            });
    }

    /// <summary>
    /// Returns true only if an entry existed for the name; cancelling stops a delay that has not
    /// elapsed, not an action already running.
    /// </summary>
    public bool UnregisterDebouncedAction(string actionName)
    {
        lock (_lock)
        {
            if (_cancellationTokenSources.ContainsKey(actionName))
            {
                _cancellationTokenSources[actionName].Cancel();
                _cancellationTokenSources[actionName].Dispose();
                _cancellationTokenSources.Remove(actionName);

                return true;
            }

            return false;
        }
    }
}
