using UiPath.Studio.AssemblyCompiler.Services;
using UiPath.Studio.AssemblyCompilerHost.Services;
using UiPath.Studio.Contracts;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.Plugin.Workflow.Contracts.ActivitiesGenerator;
using UiPath.Studio.WebServiceRepair.Services;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator;

namespace UiPath.Studio.AssemblyCompilerHost.Configuration;

/// <summary>
/// The services of the assembly compiler host, which regenerates a project's generated assemblies
/// (web services, entities) before they are loaded.
/// </summary>
public static class ServiceRegistry
{
    /// <summary>
    /// Registers the host's services in this process. The standalone tools (analyzer, packager)
    /// pass the NLog configuration a separate host process would log with, and false for running
    /// the host out of process; both only matter to a host in its own process, which these tools
    /// do not start.
    /// </summary>
    public static void RegisterHostServices(IServiceLocator serviceLocator, string passThroughNLogConfig, bool outOfProcess)
    {
        // Outside the IDE no source control takes part in editing a web service's files.
        serviceLocator.RegisterType<IWebServiceFileSystem, NoOpWebServiceFileSystem>();
        serviceLocator.RegisterType<IWebServiceRepairService, WebServiceRepairService>();
        serviceLocator.RegisterType<IGeneratedAssembliesRepairService, GeneratedAssembliesRepairService>();
    }
}
