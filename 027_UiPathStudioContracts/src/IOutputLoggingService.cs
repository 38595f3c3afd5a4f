/*
 * Accepts registration of output logger services, one per call.
 */
namespace UiPath.Studio.Contracts
{
    public interface IOutputLoggingService
    {
        void RegisterLogger(IOutputLoggerService loggerService);
    }
}
