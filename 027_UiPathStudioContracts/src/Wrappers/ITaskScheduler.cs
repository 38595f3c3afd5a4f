/*
 * Exposes the unobserved task exception event behind an interface.
 */
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Wrappers
{
    public interface ITaskScheduler
    {
        event System.EventHandler<UnobservedTaskExceptionEventArgs> UnobservedTaskException;
    }
}
