using System.Windows.Threading;

namespace UiPath.Studio.Shared.Wrappers
{
    /// <summary>
    /// Exposes only the application's unhandled dispatcher exception event for subscription.
    /// </summary>
    public interface IApplication
    {
        event DispatcherUnhandledExceptionEventHandler DispatcherUnhandledException;
    }
}
