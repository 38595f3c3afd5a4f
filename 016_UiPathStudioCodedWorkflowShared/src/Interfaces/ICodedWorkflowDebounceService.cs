using System;
using System.Threading.Tasks;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Service class for executing actions with a delay, canceling any existing pending actions
/// </summary>
public interface ICodedWorkflowDebounceService
{
    /// <summary>
    /// Registes a debounced action with a default delay of 250ms (optional)
    /// </summary>
    /// <param name="actionName">The action name</param>
    /// <param name="action">The action to execute</param>
    /// <param name="delay">The delay (optional).</param>
    void RegisterDebouncedAction(string actionName, Func<Task> action, TimeSpan? delay = null);
    /// <summary>
    /// Registes a debounced action with a default delay of 250ms (optional)
    /// </summary>
    /// <typeparam name="T">The parameter type</typeparam>
    /// <param name="actionName">The action name</param>
    /// <param name="action">The action to execute</param>
    /// <param name="parameter">The action parameter</param>
    /// <param name="delay">The delay (optional).</param>
    void RegisterDebouncedAction<T>(string actionName, Func<T, Task> action, T parameter, TimeSpan? delay = null);
    /// <summary>
    /// Cancels an existing debounced action
    /// </summary>
    /// <param name="actionName">The action name</param>
    /// <returns>True if the action was canceled, otherwise false</returns>
    bool UnregisterDebouncedAction(string actionName);
}
