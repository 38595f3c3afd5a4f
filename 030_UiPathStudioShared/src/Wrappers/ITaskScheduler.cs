using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Shared.Wrappers
{
    /// <summary>
    /// Exposes the unobserved task exception event so handlers can be attached.
    /// </summary>
    public interface ITaskScheduler
    {
        event EventHandler<UnobservedTaskExceptionEventArgs> UnobservedTaskException;
    }
}
