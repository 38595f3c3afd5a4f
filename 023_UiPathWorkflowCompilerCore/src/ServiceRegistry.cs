/*
 * Wires the compiler's services into the given service locator. It maps each contract interface to
 * its implementation in this project and hands the forms services to the shared forms registry.
 * One concrete behavior type is registered by itself, with no interface.
 */
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Forms.Shared;
using UiPath.Studio.Workflow.Shared.Contracts;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Services;
using UiPath.WorkflowCompiler.Core.Services;

namespace UiPath.WorkflowCompiler.Core;

public class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        // Registered as a singleton, so every resolution from this locator shares one processor
        // and one ConfigHasFormsRuntimeData flag.
        serviceLocator.RegisterType<IFormsPackProcessor, FormsPackProcessor>(RegistrationType.Singleton);
        global::UiPath.Studio.Forms.Shared.ServiceRegistry.RegisterServices(serviceLocator);
        serviceLocator.RegisterType<IRobotRuntimeService, RobotRuntimeService>();
        serviceLocator.RegisterType<IStudioAssemblyInfo, StudioAssemblyInfo>();
        serviceLocator.RegisterType<IRuntimeMappingReader, RuntimeMappingReader>();
        serviceLocator.RegisterType<IProjectDependenciesProvider, ProjectDependenciesProviderStandalone>();
        serviceLocator.RegisterType<IRuntimeDependencyService, RuntimeDependencyService>();
        serviceLocator.RegisterType<IWorkflowArgumentsExtractor, WorkflowArgumentsExtractor>();
        serviceLocator.RegisterType<UpdateArgumentsOnPackBehavior>(RegistrationType.Instance);
    }
}
