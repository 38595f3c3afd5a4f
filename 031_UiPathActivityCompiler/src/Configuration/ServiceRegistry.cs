using System.Diagnostics.CodeAnalysis;
using UiPath.ActivityCompiler.Interfaces;
using UiPath.ActivityCompiler.Services;
using UiPath.Studio.Contracts;

namespace UiPath.ActivityCompiler.Configuration
{
    /// <summary>
    /// Contains the Service Registrations.<br/>
    /// While having this separate from startup/application code, isn't the right design, it is a necessary, temporary
    /// workaround until we stop serving the newly needed services from within other class libraries which use Legacy ServiceContainer object.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class ServiceRegistry
    {
        public static void Register(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterType<IAppTransformationService, AppTransformationService>();
            serviceLocator.RegisterType<ICompiler, Compiler>();
        }
    }
}
