using System;
using UiPath.Studio.App.ServiceLocator;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.ProjectCleanup;

namespace UiPath.Studio.ProjectCleanup
{
    public static class ServiceRegistry
    {
        /// <summary>
        /// Forwards the services to the given <paramref name="beforeProjectLocator"/> to the resolver obtained by calling
        /// <paramref name="getWithProjectLocator"/>. This is done because certain services are only available once a project
        /// has been opened.
        /// </summary>
        public static void RegisterServiceForwards(IServiceLocator beforeProjectLocator, Func<IServiceResolver> getWithProjectLocator)
        {
            beforeProjectLocator.Forward<IProjectReferencedAssembliesResolver>(getWithProjectLocator);
            beforeProjectLocator.Forward<IClosedWorkflowCleanup>(getWithProjectLocator);
            beforeProjectLocator.Forward<IWorkflowCleanupFactory>(getWithProjectLocator);
            beforeProjectLocator.Forward<ICleanupService>(getWithProjectLocator);
        }

        public static void Register(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IProjectReferencedAssembliesResolver, ProjectReferencedAssembliesResolver>();
            serviceLocator.RegisterType<IClosedWorkflowCleanup, ClosedWorkflowCleanup>(RegistrationType.OncePerRequest);
            serviceLocator.RegisterType<IWorkflowCleanupFactory, WorkflowCleanupFactory>(RegistrationType.OncePerRequest);
            serviceLocator.RegisterType<ICleanupService, CleanupService>(RegistrationType.OncePerRequest);
        }
    }
}
