/*
 * Pair of asynchronous lifecycle hooks. Only the opening hook returns a flag, so the closing hook
 * offers its caller no forwarding decision.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.JitAssemblyCompiler.Interfaces;

public interface IJitAssemblyProjectEndpoint
{
    /// <summary>
    /// Should be raised when the wokflow project is opened.
    /// </summary>
    /// <returns>If true, event should be forwarded to other services</returns>
    Task<bool> OnProjectOpened();

    /// <summary>
    /// Should be raised when the workflow project is closed or the studio is closed while a workflow project is opened.
    /// </summary>
    Task OnProjectClosing();
}
