using UiPath.Studio.Contracts;
using UiPath.Studio.Orchestrator.Feeds.Services;

namespace UiPath.Studio.Orchestrator.Feeds
{
    /// <summary>
    /// The services of the orchestration server's package feeds that publishing needs.
    /// </summary>
    public static class ServiceRegistry
    {
        public static void RegisterCore(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IOrchestratorPackageUploader, OrchestratorPackageUploader>();
        }
    }
}
