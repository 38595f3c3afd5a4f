/*
 * Creates a new ServiceLocatorAutofac as the IServiceLocator on each call to New.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.ServiceLocator
{
    public static class ServiceLocator
    {
        public static IServiceLocator New()
        {
            return new ServiceLocatorAutofac();
        }
    }
}
