/*
 * Repairs a project's web service references whose files are not resolved: each chosen reference
 * is removed, its service document is reloaded from the stored raw text or from its URI,
 * activities are generated for the selected operations, and the DLL and service files are saved
 * before a reference is added back. RepairAllServicesAsync takes every referenced namespace and
 * passes it to RepairServicesAsync, which filters, reports progress, asks the optional access
 * manager for edit permission and then calls the private per-service repair. Document loading
 * tries the raw text first, and only when a service type is known, then falls back to the URI.
 * Load exceptions are traced and turned into a false result, except an UnauthorizedAccessException
 * from the URI load, which is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public class WebServiceRepairService : IWebServiceRepairService
    {
        private readonly IWebServiceFileManager _webServiceFileManager;
        private readonly IActivitiesGeneratorService _activitiesGeneratorService;

        public WebServiceRepairService(
            IWebServiceFileManager webServiceFileManager, 
            IActivitiesGeneratorService activitiesGeneratorService)
        {
            _webServiceFileManager = webServiceFileManager;
            _activitiesGeneratorService = activitiesGeneratorService;
        }
        
        /// <summary>
        /// When the project or its reference list is null, the filter is null as well;
        /// RepairServicesAsync then finds no services and returns without doing anything.
        /// </summary>
        public Task RepairAllServicesAsync(
            IProject project,
            IWebServiceFileSystem accessManager,
            IProgress<string> progress)
            => RepairServicesAsync(
                project, 
                project?.ReferencedWebServices?.Select(o => o.Namespace),
                accessManager,
                progress);
        
        public async Task RepairServicesAsync(
            IProject project, 
            IEnumerable<string> serviceNames,
            IWebServiceFileSystem accessManager,
            IProgress<string> progress)
        {
            // ToList the list so editing it (RepairServiceAsync → RemoveWebService) doesn't throw.
            var services = project?.ReferencedWebServices?.ToList();
            if (services == null) return;

            foreach (var service in services)
            {
                // A null serviceNames means no filter, so every unresolved service is considered;
                // otherwise Contains uses the default string comparison, which is case-sensitive.
                if (serviceNames != null && !serviceNames.Contains(service.Namespace)) continue;
                // Resolved services are skipped before progress is reported, so only unresolved
                // services show up in progress.
                if (_webServiceFileManager.IsResolved(service.ToProjectWebService(), project.LocalDataDirectory)) continue;

                progress?.Report(service.Namespace);

                // With an access manager, a service it refuses to open for editing is skipped;
                // with none, every unresolved service goes on to repair.
                if (accessManager != null && !await accessManager.BeginEditService(service.Namespace, project)) continue;

                // The returned GenerationStatus is not used, so a failed repair does not stop the
                // loop and is not reported to the caller.
                await RepairServiceAsync(project, service.Namespace);
            }
        }
        
        /// <summary>
        /// The reference is removed first and re-added: the repaired one on Success, else the one
        /// removed, so a failed load or generation leaves the project's reference as it was.
        /// </summary>
        private async Task<GenerationStatus> RepairServiceAsync(IProject project, string serviceName)
        {
            // remove web service reference
            var webService = project.RemoveWebService(serviceName).ToProjectWebService();
            // When the removed reference converts to null, nothing is loaded or added back.
            if (webService == null)
            {
                return GenerationStatus.GenerationNotPerformed;
            }
            
            // CancellationToken.None is passed, so loading during a repair cannot be cancelled.
            var (documentWasLoaded, document) = await TryLoadDocumentAsync(webService, CancellationToken.None);
            if(!documentWasLoaded)
            {
                project.AddWebService(webService.ToIWebServiceReference());
                return GenerationStatus.DocumentNotLoaded;
            }
            
            // The merged service, not the stored one, is used for generation and is the reference
            // kept on Success.
            var newService = UpdateServiceFromDocument(webService, document);
            
            var status = await AddServiceAsync(
                project, newService, document, includeDebug: false, CancellationToken.None);

            // add web service reference
            project.AddWebService((status == GenerationStatus.Success ? newService : webService).ToIWebServiceReference());
            
            return status;
        }
        
        /// <summary>
        /// Merges the stored reference and the loaded document field by field: the stored raw
        /// document, service type and operation list are kept when present, and the document's
        /// values fill only those that are empty, null or missing. For example, a stored reference
        /// with no operations takes every operation Id from the document, so all of them are
        /// generated. Namespace, URI and linked resources always come from the stored reference.
        /// </summary>
        private ProjectWebService UpdateServiceFromDocument(ProjectWebService service, IWebDocument<IClientInfo<BaseActivityModel>> document)
        {
            string serviceRawDocument = null;
            WebServiceType? webServiceType = null;
            List<string> operations = null;
            
            if (string.IsNullOrEmpty(service.RawDocument))
            {
                serviceRawDocument = document.RawDocument;
            }
            else
            {
                serviceRawDocument = service.RawDocument;
            }
            
            if (!service.ServiceType.HasValue)
            {
                webServiceType = document.ServiceType;
            }
            else
            {
                webServiceType = service.ServiceType;
            }
            
            if (service.Operations == null || !service.Operations.Any())
            {
                operations = document.Operations.Select(o => o.Id).ToList();
            }
            else
            {
                operations = service.Operations;
            }
            
            return new ProjectWebService(
                service.Namespace, 
                service.WebDocumentUri, 
                webServiceType,
                operations,
                serviceRawDocument,
                service.LinkedResources);
        }

        public async Task<GenerationStatus> AddServiceAsync(
            IProject project, 
            ProjectWebService webService,
            IWebDocument<IClientInfo<BaseActivityModel>> document, 
            bool includeDebug,
            CancellationToken ct)
        {
            // Keeps the document operations whose Id matches a listed name, ignoring case under
            // the current culture. Names with no match drop out, and a name listed twice yields
            // its operation twice.
            var filteredOperations = document.Operations.Join(webService.Operations, os => os.Id, od => od,
                (os, od) => os, StringComparer.CurrentCultureIgnoreCase).ToList();
            
            var clientParams = new ClientArguments()
            {
                Namespace = webService.Namespace,
                LinkedResources = webService.LinkedResources
            };

            var result = _activitiesGeneratorService.GenerateActivities(
                document, filteredOperations, clientParams, includeDebug, webService.UniqueReference);

            // Any status other than Success is returned unchanged before any file is written.
            if (result.Status != GenerationStatus.Success)
            {
                return result.Status;
            }

            // The writer hands the in-memory result to the file manager, which passes it the path
            // for the DLL.
            var dllWriter = new InProcDllWriter(result);
            var saved = await _webServiceFileManager.SaveServiceFilesAsync(
                webService, project.Directory, project.LocalDataDirectory, dllWriter);

            // A false save becomes FileSystemFailure, which makes RepairServiceAsync add back the
            // old reference.
            if (!saved)
            {
                return GenerationStatus.FileSystemFailure;
            }
            
            return GenerationStatus.Success;
        }
        
        /// <summary>
        /// Raw text is tried only when it is not blank; if that load fails or is skipped, the URI
        /// is tried with the same token. The document is null whenever wasLoaded is false.
        /// </summary>
        public async Task<(bool wasLoaded, IWebDocument<IClientInfo<BaseActivityModel>>)> TryLoadDocumentAsync(ProjectWebService webService, CancellationToken ct)
        {
            IWebDocument<IClientInfo<BaseActivityModel>> document = null;
            var wasLoaded = false;
            
            if (!string.IsNullOrWhiteSpace(webService.RawDocument))
            {
                (wasLoaded, document) = await TryLoadDocumentTextAsync(webService.WebDocumentUri, webService.RawDocument, webService.ServiceType, ct);
            }

            if (!wasLoaded)
            {
                (wasLoaded, document) = await TryLoadDocumentUriAsync(webService.WebDocumentUri, ct);
            }
            
            return (wasLoaded, document);
        }

        // Tries to load the IWebDocument from the text of the service definition
        public async Task<(bool wasLoaded, IWebDocument<IClientInfo<BaseActivityModel>> document)> TryLoadDocumentTextAsync(string documentUri, string text, WebServiceType? serviceType, CancellationToken ct)
        {
            // Without a service type no text load is attempted; false is returned, so
            // TryLoadDocumentAsync falls back to the URI.
            if (!serviceType.HasValue)
            {
                return (false, null);
            }
            try
            {
                // Any exception here, including one raised through cancellation of ct, is traced
                // and reported as not loaded.
                var document = await _activitiesGeneratorService.LoadDocumentTextAsync(documentUri, text, serviceType.Value, ct);
                return (true, document);
            }
            catch (Exception ex)
            {
                ex.Trace();
                return (false, null);
            }
        }

        public async Task<(bool wasLoaded, IWebDocument<IClientInfo<BaseActivityModel>> document)> TryLoadDocumentUriAsync(string documentUri, CancellationToken ct)
        {
            // A blank URI is not attempted; when the raw text also failed, the repair ends with
            // DocumentNotLoaded.
            if (string.IsNullOrWhiteSpace(documentUri))
            {
                return (false, null);
            }

            try
            {
                var document = await _activitiesGeneratorService.LoadDocumentAsync(documentUri, ct);

                return (true, document);
            }
            catch (Exception ex)
            {
                ex.Trace();

                // Unlike other failures, this exception is rethrown after tracing, so it
                // propagates out of RepairServicesAsync and ends its loop.
                if (ex is UnauthorizedAccessException)
                {
                    throw ex;
                }

                return (false, null);
            }
        }
    }
}
