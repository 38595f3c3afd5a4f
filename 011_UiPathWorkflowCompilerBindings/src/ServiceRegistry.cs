/*
 * Registers PackageBindingsGeneratorService with the given service locator as the implementation
 * of IPackageBindingsGeneratorService.
 */
using UiPath.Studio.Contracts;
using UiPath.WorkflowCompiler.Bindings.Services;

namespace UiPath.WorkflowCompiler.Bindings;

public class ServiceRegistry
{
    public static void Register(IServiceLocator serviceLocator)
    {
        serviceLocator.RegisterType<IPackageBindingsGeneratorService, PackageBindingsGeneratorService>();
    }
}
