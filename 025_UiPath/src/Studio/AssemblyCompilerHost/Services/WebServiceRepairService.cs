/*
 * Repairs a project's web service references by regenerating their activity assemblies from the
 * service description. RepairAllServicesAsync gathers the namespace of each of the project's
 * services and passes them to RepairServicesAsync. That method skips any service whose saved files
 * are resolved and whose stored reference matches the one loaded from disk. For each remaining
 * service, RepairServiceAsync takes the entry out of the project, loads its document from stored
 * text or its URI, and fills missing fields from that document. It then calls AddServiceAsync to
 * generate activities and save the assembly, and puts the original entry back on every failure
 * path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Plugin.Workflow.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.Project;
using UiPath.Packaging.E2ETracing;
using UiPath.Shared;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces;
using UiPath.WebService.AssemblyGeneration;

namespace UiPath.Studio.AssemblyCompilerHost.Services;

public sealed class WebServiceRepairService : IWebServiceRepairService
{
    private readonly IWebServiceFileSystem _webServiceFileSystem;
    private readonly IActivitiesGeneratorService _activitiesGeneratorService;

    public WebServiceRepairService(
        IWebServiceFileSystem webServiceFileSystem,
        IActivitiesGeneratorService activitiesGeneratorService)
    {
        _webServiceFileSystem = webServiceFileSystem;
        _activitiesGeneratorService = activitiesGeneratorService;
    }
    
    public async Task RepairAllServicesAsync(
        IWorkflowProject project,
        IProgress<string> progress,
        CancellationToken cancellationToken = default)
    {
        if (cancellationToken.IsCancellationRequested)
            return;

        var serviceNames = project?.WebServices?.Select(o => o.Namespace).ToArray();
        if (serviceNames?.Any() == true)
            await RepairServicesAsync(project, serviceNames, progress, cancellationToken);
    }
    
     /// <summary>
     /// Walks the project's services in order and repairs those named in serviceNames; a null
     /// serviceNames repairs all of them. Cancellation is checked before each service, but a repair
     /// that has started runs with CancellationToken.None and finishes.
     /// </summary>
     private async Task RepairServicesAsync(
        IWorkflowProject project,
        IEnumerable<string> serviceNames,
        IProgress<string> progress,
        CancellationToken cancellationToken = default)
    {
        if (cancellationToken.IsCancellationRequested)
            return;

        var webServices = project?.WebServices?.ToList();

        foreach (var service in webServices)
        {
            if (cancellationToken.IsCancellationRequested)
                return;

            if (serviceNames != null && !serviceNames.Contains(service.Namespace))
                continue;

            // Compares the entry saved on disk with the project entry: if its files are resolved
            // and both UniqueReference values agree, the generated assembly already matches the
            // current settings and the service is left alone.
            var resolvedService = _webServiceFileSystem.LoadProjectService(service, project.ProjectDirectory);
            if (_webServiceFileSystem.IsResolved(resolvedService, project.LocalDataDirectory)
                && service.UniqueReference == resolvedService.UniqueReference)
                continue;
            // When BeginEditService returns false the service is skipped, so nothing is removed or
            // regenerated for it.
            if (_webServiceFileSystem != null &&
                !await _webServiceFileSystem.BeginEditService(resolvedService.Namespace, project))
                continue;
            await RepairServiceAsync(project, resolvedService.Namespace);
        }
    }

    private async Task<GenerationStatus> RepairServiceAsync(IWorkflowProject project, string serviceName)
    {
        // Each repair is traced as its own activity, tagged with the service name.
        using var scope = E2ETracing.Tracer.TraceActivity();
        scope.Activity?.SetTag("ServiceName", serviceName);

        // The entry is removed before regeneration and added back on every exit path below, so the
        // project gets an entry for this namespace whether the repair succeeds, fails or throws.
        var webService = project.RemoveWebService(_webServiceFileSystem, serviceName);

        if (webService is null)
            return GenerationStatus.ServiceNotFound;

        WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>> documentResult;
        try
        {
            // An UnauthorizedAccessException from the URI path escapes TryLoadDocumentAsync; the
            // catch restores the original entry before rethrowing it.
            documentResult = await TryLoadDocumentAsync(webService, CancellationToken.None);
        }
        catch
        {
            project.AddWebService(_webServiceFileSystem, webService);
            throw;
        }
        if (!documentResult.IsSuccess)
        {
            project.AddWebService(_webServiceFileSystem, webService);
            return GenerationStatus.DocumentNotLoaded;
        }
        
        var newService = UpdateServiceFromDocument(webService, documentResult.WebServiceInnerObject);

        var status = await AddServiceAsync(project, newService, documentResult.WebServiceInnerObject,
            false, CancellationToken.None);

        // Only a successful generation and save swaps in the updated entry; otherwise the original
        // is restored.
        if (status is GenerationStatus.Ok)
            project.AddWebService(_webServiceFileSystem, newService);
        else
            project.AddWebService(_webServiceFileSystem, webService);

        return status;
    }

    /// <summary>
    /// Builds a replacement entry that keeps the values the service already has and takes raw text,
    /// service type and operations from the document only where the service lacks them. For
    /// example, a service with no operations gets every document operation Id, so all operations
    /// are generated. Version and uniqueReference are not passed, so the new entry has version 0
    /// and a reference recomputed from its fields.
    /// </summary>
    private static IProjectWebService UpdateServiceFromDocument(IProjectWebService service, IWebDocument<IClientInfo<BaseActivityModel>> document)
    {
        string? updatedRawDocument = null;
        WebServiceType? serviceType = null;
        List<string>? operations = null;

        if (string.IsNullOrEmpty(service.RawDocument))
            updatedRawDocument = document.RawDocument;
        else
            updatedRawDocument = service.RawDocument;

        if (!service.ServiceType.HasValue)
            serviceType = document.ServiceType;
        else
            serviceType = service.ServiceType;

        if (service.Operations == null || service.Operations.Any() != true)
            operations = document.Operations.Select(o => o.Id).ToList();
        else
            operations = service.Operations;

        return new ProjectWebService(service.Namespace, service.WebDocumentUri, serviceType,
            operations, updatedRawDocument, service.LinkedResources);
    }

    /// <summary>
    /// Generates activities for the service's chosen operations and saves the assembly through the
    /// file system service. Returns the generator's status when generation fails, Ok after a
    /// successful save, and Bad when saving reports false.
    /// </summary>
    public async Task<GenerationStatus> AddServiceAsync(
        IWorkflowProject project, IProjectWebService webService,
        IWebDocument<IClientInfo<BaseActivityModel>> document, bool includeDebug, CancellationToken ct)
    {
        // Keeps document operations whose Id matches a listed name, ignoring case under the
        // current culture, in document order; a listed "getuser" selects the operation with Id
        // "GetUser". Listed names with no matching Id select nothing.
        var documentOperations = document.Operations
            .Join(webService.Operations,
                os => os.Id,
                od => od,
                (os, od) => os,
                StringComparer.CurrentCultureIgnoreCase)
            .ToList();

        var clientArguments = new ClientArguments
        {
            Namespace = webService.Namespace,
            LinkedResources = webService.LinkedResources
        };

        var result = _activitiesGeneratorService.GenerateActivities(
            document, documentOperations, clientArguments, includeDebug, webService.UniqueReference);

        if (result.Status != GenerationStatus.Ok)
            return result.Status;

        // The writer waits to emit the DLL until SaveServiceFilesAsync supplies the path.
        InProcDllWriter dllWriter = new InProcDllWriter(result);

        if (await _webServiceFileSystem.SaveServiceFilesAsync(
                webService, project.ProjectDirectory, project.LocalDataDirectory, dllWriter))
        {
            return GenerationStatus.Ok;
        }

        return GenerationStatus.Bad;
    }

    /// <summary>
    /// Stored raw text takes precedence, so a service saved with its document text is rebuilt
    /// without fetching the URI.
    /// </summary>
    public async Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> TryLoadDocumentAsync(
        IProjectWebService webService, CancellationToken ct)
    {
        if (!string.IsNullOrWhiteSpace(webService.RawDocument))
            return await TryLoadDocumentTextAsync(
                webService.WebDocumentUri, webService.RawDocument, webService.ServiceType, ct);

        return await TryLoadDocumentUriAsync(webService.WebDocumentUri, ct);
    }

    public async Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> TryLoadDocumentTextAsync(
        string documentUri, string text, WebServiceType? serviceType, CancellationToken ct)
    {
        // Text cannot be parsed without a service type, so a missing type gives an error result.
        if (serviceType == null)
            return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Error();

        try
        {
            return await _activitiesGeneratorService.LoadDocumentTextAsync(documentUri, text, serviceType.Value, ct);
        }
        catch (Exception ex)
        {
            // Any load failure is traced and turned into an error result, so callers only see
            // IsSuccess false.
            ex.Trace();
            return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Error();
        }
    }

    public async Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> TryLoadDocumentUriAsync(string documentUri, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(documentUri))
            return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Error();

        try
        {
            return await _activitiesGeneratorService.LoadDocumentAsync(documentUri, ct);
        }
        catch (Exception ex)
        {
            ex.Trace();

            // Access denial is the one failure passed on to the caller, after tracing; every other
            // exception becomes an error result.
            if (ex is UnauthorizedAccessException)
                throw;

            return WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Error();
        }
    }
}

/// <summary>
/// Adapts a GenerationResult to IDllWriter so the file system service decides where the generated
/// assembly is written; WriteAssembly runs WriteDll synchronously.
/// </summary>
public sealed class InProcDllWriter(GenerationResult generationResult) : IDllWriter
{
    public async Task WriteAssembly(string path) => generationResult.WriteDll(path);
}
