/*
 * Registers the six validation rule types with the service locator so they can be resolved from
 * it; this has to run before any of them is requested there.
 */
using UiPath.Studio.App.Validation;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.App.Validation
{
    public static class ServiceRegistry
    {
        public static void RegisterBeforeProfile(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<PathValidationRules>();
            serviceLocator.RegisterType<NewFileValidationRules>();
            serviceLocator.RegisterType<NewFolderValidationRules>();
            serviceLocator.RegisterType<NewProjectValidationRules>();
            serviceLocator.RegisterType<IconValidationRules>();
            serviceLocator.RegisterType<UriValidationRules>();
        }
    }
}
