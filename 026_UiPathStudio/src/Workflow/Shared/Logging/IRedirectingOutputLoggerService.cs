using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.Workflow.Shared.Logging
{
    public interface IRedirectingOutputLoggerService : IOutputLoggerService
    {
       /// <summary>
       /// Used to redirect any log in the Studio service that doesn't run under Design context to the process which registered the inner callback.
       /// </summary>
       /// <param name="logEvent">Inner callback that will be called with any log in the Studio service</param>
        void RegisterLogEventCallback(Action<LogEventArgs> logEvent);
    }
}
