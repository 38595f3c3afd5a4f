/*
 * One asynchronous notification entry point. Callers await it and use its bool result to decide on
 * further dispatch.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

public interface IGlobalVariablesShellEndpoint
{
    /// <summary>
    /// Should be raised when global variables source file change
    /// </summary>
    /// <returns>True is this event should be handled by other services</returns>
    Task<bool> OnGlobalVariablesChanged();
}
