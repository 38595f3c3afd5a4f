/*
 * A repository of services grouped by their generic type, where each registration carries a
 * priority, plus a disposable registration handle that can register with a priority and unregister
 * again.
 */
using System;
using System.Collections.Generic;
namespace UiPath.Studio.Contracts
{
    public interface IServiceRepository
    {
        IEnumerable<ServiceType> EnumerateRegisteredServices<ServiceType>()
            where ServiceType : class;
        void RegisterService<ServiceType>(ServiceType service, ServicePriority priority = ServicePriority.Default)
            where ServiceType : class;
        void UnregisterService<ServiceType>(ServiceType service)
            where ServiceType : class;
    }

    public interface IServiceRepositoryRegistration : IDisposable
    {
        void Register(ServicePriority priority);
        void Unregister();
    }
}
