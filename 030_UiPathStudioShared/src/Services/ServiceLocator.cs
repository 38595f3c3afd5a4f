/*
 * Each call to New returns a fresh ServiceLocatorAutofac, typed as IServiceLocator.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.Services
{
    public class ServiceLocator
    {
        public static IServiceLocator New() => new ServiceLocatorAutofac();
    }
}
