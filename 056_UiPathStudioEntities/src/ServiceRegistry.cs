/*
 * Registers LocalEntitiesService in two groups of interfaces. Register covers installing and
 * serializing for the standalone tools. RegisterProjectServices covers the project-level assembly
 * lookup and repair. Each group is one registration that names two interfaces and the
 * implementation type.
 */
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.Entities.Services;

namespace UiPath.Studio.Entities
{
    /// <summary>
    /// The entities stores' services of the standalone tools (analyzer, packager).
    /// </summary>
    public static class ServiceRegistry
    {
        public static void Register(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IEntitiesInstaller, IEntitiesSerializer, LocalEntitiesService>();
        }

        public static void RegisterProjectServices(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<ILocalEntitiesService, IEntitiesRepairService, LocalEntitiesService>();
        }
    }
}
