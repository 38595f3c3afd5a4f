/*
 * Registers the assembly generation services with the given service locator by passing it on to
 * Web.ServiceRegistry.Register.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator;

namespace UiPath.WebService.AssemblyGeneration;

public static class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        Web.ServiceRegistry.Register(serviceLocator);
    }
}
