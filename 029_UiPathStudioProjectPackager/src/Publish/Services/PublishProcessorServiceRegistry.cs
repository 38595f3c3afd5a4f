/*
 * Registers each of the six publish wrapper types with the service locator. The wrappers take one
 * another as constructor arguments, running from the root type down to the test wrapper, and this
 * method registers every link of that chain.
 */
using UiPath.Studio.Contracts;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public static class PublishProcessorServiceRegistry
    {
        public static void RegisterWrapperServices(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<PublishProcessorServices>();
            serviceLocator.RegisterType<ProjectPublishProcessorServices>();
            serviceLocator.RegisterType<ProcessPublishProcessorServices>();
            serviceLocator.RegisterType<LibraryPublishProcessorServices>();
            serviceLocator.RegisterType<TestPublishProcessorServices>();
            serviceLocator.RegisterType<TemplatePublishProcessorServices>();
        }
    }
}
