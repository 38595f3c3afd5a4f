/*
 * Registers the six pack processor service bundles with a service locator so they can be resolved
 * by type.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public static class PackProcessorServiceRegistry
    {
        /// <summary>
        /// Every bundle type that a bundle constructor asks for, such as
        /// ProjectPackProcessorServices inside the library bundle, is among these registrations.
        /// </summary>
        public static void RegisterWrapperServices(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<PackProcessorServices>();
            serviceLocator.RegisterType<ProjectPackProcessorServices>();
            serviceLocator.RegisterType<ProcessPackProcessorServices>();
            serviceLocator.RegisterType<LibraryPackProcessorServices>();
            serviceLocator.RegisterType<TestPackProcessorServices>();
            serviceLocator.RegisterType<TemplatePackProcessorServices>();
        }
    }
}
