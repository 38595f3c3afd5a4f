/*
 * Builds and repairs the generated activity assembly for a project web service. RepairServiceAsync
 * loads the saved service description through the file manager. It then gets the service's
 * document from the stored raw text, or else from its URI, fills any blank saved fields from that
 * document, and passes the result to AddServiceAsync. AddServiceAsync has the generator service
 * turn the selected operations into activities, and the file manager saves the service files,
 * writing the assembly through InProcDllWriter. GetGeneratedAssemblyPath computes, without
 * touching disk, where that assembly sits under a local data folder.
 */
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;
using UiPath.Project.ProjectData;
using Path = System.IO.Path;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using UiPath.Studio.Contracts;
using UiPath.Project;
using UiPath.Shared;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal sealed class WebServiceManager : IWebServiceManager
{
    /// <summary>
    /// Loads the saved service description and later saves the service files, including the
    /// generated assembly.
    /// </summary>
    private readonly IWebServiceFileManager _webServiceFileManager;
    private readonly IActivitiesGeneratorService _activitiesGeneratorService;

    public WebServiceManager(
        IWebServiceFileManager webServiceFileManager,
        IActivitiesGeneratorService activitiesGeneratorService)
    {
        _webServiceFileManager = webServiceFileManager;
        _activitiesGeneratorService = activitiesGeneratorService;
    }

    /// <summary>
    /// The path is folder/Web/&lt;short reference&gt;/&lt;Namespace&gt;.dll; for reference
    /// "ab-12_cd34ef" and namespace "Svc" that is Web/ab12cd3/Svc.dll under the given folder.
    /// </summary>
    public string GetGeneratedAssemblyPath(ProjectWebServiceData webService, string projectLocalFolder)
        => GetWebAssemblyPath(projectLocalFolder, webService.UniqueReference, webService.Namespace);

    private static string GetWebAssemblyPath(string localDataDirectory, string uniqueReference, string name)
    {
        return Path.Combine(GetWebAssemblyDirectory(localDataDirectory, uniqueReference), name + ".dll");
    }

    private static string GetWebAssemblyDirectory(string localDataDirectory, string uniqueReference)
    {
        return Path.Combine(localDataDirectory, "Web",
            GetShortVersionForUniqueReference(uniqueReference));
    }

    private static string GetShortVersionForUniqueReference(string uniqueReference)
    {
        // Keeps only letters and digits and takes the first seven, so "ab-12_cd34ef" gives
        // "ab12cd3". A reference with fewer than seven such characters yields all of them, and two
        // references that share their first seven letters or digits map to the same folder.
        return new(uniqueReference.Where(char.IsLetterOrDigit).Take(7).ToArray());
    }

    public async Task<GenerationStatus> RepairServiceAsync(ProjectWebServiceData projectWebServiceData, IWorkflowProject workflowProject)
    {
        // A null description counts as skipped rather than as an error.
        if (projectWebServiceData is null)
        {
            return GenerationStatus.Skipped;
        }

        var webService = _webServiceFileManager.LoadProjectService(projectWebServiceData, workflowProject.ProjectDirectory);
        
        // No cancellation is possible here. An UnauthorizedAccessException from the URI load is
        // not caught, so it leaves this method as an exception instead of an Error status.
        var loadResult = await TryLoadDocumentAsync(webService, CancellationToken.None);
        if (!loadResult.success)
        {
            return GenerationStatus.Error;
        }

        var loadedDocument = loadResult.document;

        // Saved values take priority, and the loaded document supplies only those left empty.
        var repairedService = UpdateServiceFromDocument(webService, loadedDocument);
        
        // Generate the web service
        return await AddServiceAsync(workflowProject, repairedService, loadedDocument, includeDebug: false);
    }

    private static UiPath.WebService.AssemblyGeneration.ProjectWebService UpdateServiceFromDocument(IProjectWebService service, UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IWebDocument<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IClientInfo<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.BaseActivityModel>> document)
    {
        // Each field falls back on its own. The raw text falls back when the saved one is null or
        // empty, and the type when the saved one is null. The operations fall back when the saved
        // list is null or empty, in which case every operation in the document is selected.
        string rawDocument = string.IsNullOrEmpty(service.RawDocument)
            ? document.RawDocument
            : service.RawDocument;
        WebServiceType webServiceType = service.ServiceType ?? document.ServiceType;
        List<string> operations = service.Operations == null || !service.Operations.Any()
            ? document.Operations.Select(o => o.Id).ToList()
            : service.Operations;

        // Namespace, URI and linked resources are copied from the saved service unchanged.
        return new UiPath.WebService.AssemblyGeneration.ProjectWebService(service.Namespace, service.WebDocumentUri,
            webServiceType, operations, rawDocument, service.LinkedResources);
    }

    private async Task<GenerationStatus> AddServiceAsync(IWorkflowProject workflowProject, UiPath.WebService.AssemblyGeneration.ProjectWebService webService,
        UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IWebDocument<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IClientInfo<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.BaseActivityModel>> document,
        bool includeDebug)
    {
        // The case-insensitive join keeps the document's operation objects in document order.
        // Saved ids with no match are dropped, and an id saved twice yields its operation twice.
        var selectedOperations = document.Operations
            .Join(
                webService.Operations,
                os => os.Id,
                od => od,
                (os, od) => os,
                StringComparer.CurrentCultureIgnoreCase)
            .ToList();

        var arguments = new ClientArguments
        {
            Namespace = webService.Namespace,
            LinkedResources = webService.LinkedResources
        };

        // The service's unique reference goes to the generator along with the namespace and linked
        // resources.
        var result = _activitiesGeneratorService.GenerateActivities(document, selectedOperations,
            arguments, includeDebug, webService.UniqueReference);

        // A failed generation returns its own status, and nothing is written.
        if (result.Status != GenerationStatus.OK)
        {
            return result.Status;
        }

        // The writer is handed to the file manager, which supplies the path to write to.
        var dllWriter = new InProcDllWriter(result);
            
        // A false result from saving becomes FailWritingFiles.
        return await _webServiceFileManager.SaveServiceFilesAsync(
            webService,
            workflowProject.ProjectDirectory,
            workflowProject.LocalDataDirectory,
            dllWriter)
            ? GenerationStatus.OK
            : GenerationStatus.FailWritingFiles;
    }

    /// <summary>
    /// Represents an IDllWriter for writing directly to a specified path when invoked from within the same process
    /// </summary>
    private sealed class InProcDllWriter : IDllWriter
    {
        private readonly UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.GenerationResult _generationResult;

        public InProcDllWriter(UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.GenerationResult generationResult)
        {
            _generationResult = generationResult;
        }

        /// <summary>
        /// The write runs synchronously through the generation result, so the returned task is
        /// already complete when the write ends.
        /// </summary>
        public async Task WriteAssembly(string path)
        {
            _generationResult.WriteDll(path);
        }
    }

    private async Task<(bool success, UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IWebDocument<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IClientInfo<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.BaseActivityModel>> document)> TryLoadDocumentAsync(IProjectWebService webService, CancellationToken ct)
    {
        UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IWebDocument<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IClientInfo<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.BaseActivityModel>> document = null;
        bool success = false;
        // Raw text is tried first. If the text is blank or that load fails, the URI is tried as a
        // second source.
        if (!string.IsNullOrWhiteSpace(webService.RawDocument))
        {
            (success, document) = await TryLoadDocumentTextAsync(webService.WebDocumentUri, webService.RawDocument, webService.ServiceType, ct);
        }
        if (!success)
        {
            (success, document) = await TryLoadDocumentUriAsync(webService.WebDocumentUri, ct);
        }
        return (success, document);
    }

    private async Task<(bool success, UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IWebDocument<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IClientInfo<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.BaseActivityModel>> document)> TryLoadDocumentTextAsync(string documentUri, string text, WebServiceType? serviceType, CancellationToken ct)
    {
        // Without a service type the text is not loaded, so this path reports failure and the
        // caller falls back to the URI.
        if (!serviceType.HasValue)
        {
            return (false, null);
        }
        try
        {
            var result = await _activitiesGeneratorService.LoadDocumentTextAsync(documentUri, text, serviceType.Value, ct);
            return (result.IsSuccess, result.WebServiceInnerObject);
        }
        catch (Exception ex)
        {
            // Any exception is traced and turned into a failed result.
            ex.Trace();
            return (false, null);
        }
    }

    private async Task<(bool success, UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IWebDocument<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces.IClientInfo<UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.BaseActivityModel>> document)> TryLoadDocumentUriAsync(string documentUri, CancellationToken ct)
    {
        // A blank URI leaves no second source, so the repair ends with Error when the text path
        // also failed.
        if (string.IsNullOrWhiteSpace(documentUri))
        {
            return (false, null);
        }
        try
        {
            var result = await _activitiesGeneratorService.LoadDocumentAsync(documentUri, ct);
            return (result.IsSuccess, result.WebServiceInnerObject);
        }
        catch (Exception ex)
        {
            ex.Trace();
            //If the issue is with the folder permission, we need to propagate this up to properly warn the users
            if (ex is System.UnauthorizedAccessException uaex)
            {
                // After tracing, the exception is rethrown with its original stack.
                throw;
            }
            return (false, null);
        }
    }
}
