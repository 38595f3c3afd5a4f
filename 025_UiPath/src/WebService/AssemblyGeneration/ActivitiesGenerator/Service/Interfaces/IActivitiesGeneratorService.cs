/*
 * Declares the service that detects a document's web service type, loads a document from a path or
 * from supplied text, and then generates activities for operations selected from that loaded
 * document.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service.Interfaces
{
    public interface IActivitiesGeneratorService
    {
        WebServiceType GetWebServiceType(string documentPath);

        GenerationResult GenerateActivities(Generator.Interfaces.IWebDocument<Generator.Interfaces.IClientInfo<BaseActivityModel>> document, List<ClientOperation> selectedActivities, ClientArguments clientArguments, bool includeDebug, string uniqueReference);

        Task<WebServiceGenericResult<Generator.Interfaces.IWebDocument<Generator.Interfaces.IClientInfo<BaseActivityModel>>>> LoadDocumentAsync(string documentPath, CancellationToken ct);

        /// <summary>
        /// Unlike LoadDocumentAsync, the caller passes the document text and its service type
        /// directly, along with a URI for the document.
        /// </summary>
        Task<WebServiceGenericResult<Generator.Interfaces.IWebDocument<Generator.Interfaces.IClientInfo<BaseActivityModel>>>> LoadDocumentTextAsync(string documentUri, string text, WebServiceType serviceType, CancellationToken ct);
    }
}
