/*
 * Supplies web service assemblies for a workflow project. GenerateAssemblies loads each declared
 * service, eagerly loads the assemblies its activities and client reference, repairs all services
 * if a repair service was injected, then maps each service to its generated assembly path.
 * GetAssembliesPaths returns paths without loading or repairing. Either optional dependency may be
 * null, which skips that step.
 */
using System.Diagnostics;
using System.Reflection;
using UiPath.Project;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.WebService.AssemblyGeneration.Web;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.WebServices;

internal class WebServiceGenerator : IWebServiceAssembliesProvider, IJitAssemblyProvider
{
    private readonly IWebServiceFileManager _webServiceFileManager;
    private readonly IWebServiceRepairService? _webServiceRepairService;
    private readonly IAssembliesReferenceProviderService? _assembliesReferenceProviderService;

    public WebServiceGenerator(IWebServiceFileManager webServiceFileManager,
        IWebServiceRepairService? webServiceRepairService = null,
        IAssembliesReferenceProviderService? assembliesReferenceProviderService = null)
    {
        _webServiceFileManager = webServiceFileManager;
        _webServiceRepairService = webServiceRepairService;
        _assembliesReferenceProviderService = assembliesReferenceProviderService;
    }

    /// <summary>
    /// A null WebServices collection counts as zero services.
    /// </summary>
    public int GetNumberOfServices(IWorkflowProject project) => project.WebServices?.Count ?? 0;

    public ValueTask<IEnumerable<string>> GenerateAssemblies(IWorkflowProject project, IProgress<string>? progress, CancellationToken ct = default)
        => RepairWebServices(project, progress, ct);
    public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
        => project.GetWebServiceAssembliesPaths(_webServiceFileManager);

    private async ValueTask<IEnumerable<string>> RepairWebServices(
        IWorkflowProject project,
        IProgress<string>? progress,
        CancellationToken ct)
    {
        // Matches both a null and an empty collection, which also keeps
        // ResolveWebServiceDependencies from enumerating a null WebServices.
        if (project.WebServices is not { Count: > 0 })
        {
            return [];
        }

        // Referenced assemblies are loaded before any repair runs.
        ResolveWebServiceDependencies(project, _assembliesReferenceProviderService);

        if (_webServiceRepairService != null)
        {
            await _webServiceRepairService.RepairAllServicesAsync(project, progress, ct);
        }

        // The result is lazy, so services are loaded and paths computed only when the caller
        // enumerates it, and again on each enumeration.
        return project.WebServices.Select(webServiceData => 
                _webServiceFileManager.LoadProjectService(webServiceData, project.ProjectDirectory))
            .Select(webService => 
                _webServiceFileManager.GetGeneratedAssemblyPath(webService, project.LocalDataDirectory));
    }

    private void ResolveWebServiceDependencies(IWorkflowProject project,
        IAssembliesReferenceProviderService? asmRefProvider)
    {
        // The trailing ToList forces the query to run; the list is discarded, so loading the
        // assemblies is the only effect.
        project.WebServices
            .Select(webServiceData => _webServiceFileManager.LoadProjectService(webServiceData, project.ProjectDirectory))
            .SelectMany(webService =>
                asmRefProvider == null || webService?.ServiceType == null ? []
                    : asmRefProvider.GetActivitiesReferencedAssemblies(webService.ServiceType.Value)
                        .Concat(asmRefProvider.GetClientReferencedAssemblies(webService.ServiceType.Value))
            )
            .Select(assemblyName => assemblyName.EndsWith(".dll") ? assemblyName[..^4] : assemblyName)
            .Select(assemblyName =>
            {
                try
                {
                    return Assembly.Load(assemblyName);
                }
                catch (Exception e)
                {
                    // A failed load is logged and yields null, which OfType drops, so one bad
                    // reference doesn't stop the rest.
                    Trace.TraceWarning(e.ToString());
                }

                return null;
            })
            .OfType<Assembly>()
            .ToList();
    }
}
