using UiPath.Studio.Contracts;
using UiPath.Studio.OnlineServices.Services;

namespace UiPath.Studio.Orchestrator.Common
{
    /// <summary>
    /// The client the orchestration server's services are called through (CloudClientService and
    /// those deriving from it), over the IAccessTokenProvider the caller registers.
    /// </summary>
    public static class ServiceRegistry
    {
        public static void RegisterCore(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<ICloudApiClient, CloudApiClient>(RegistrationType.Transient);
        }
    }
}
