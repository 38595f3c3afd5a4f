/*
 * Answers both load requests for SOAP with an already completed task whose result is an error
 * built from the localized SoapNotSupported message. The URI, text and cancellation token are
 * never read, so no network or parsing work happens and cancelling has no effect. ServiceRegistry
 * registers it as the singleton ISoapDocumentLoader.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces;
using UiPath.WebService.AssemblyGeneration.LocalizationResources;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.SOAP
{
    public sealed class SoapDocumentLoader : ISoapDocumentLoader
    {
        public Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadServiceDocumentAsync(string documentUri, CancellationToken ct)
        {
            return Task.FromResult(WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Error(ErrorMessages.SoapNotSupported));
        }
        public Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadServiceDocumentTextAsync(string documentUri, string text, CancellationToken ct)
        {
            return Task.FromResult(WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>.Error(ErrorMessages.SoapNotSupported));
        }
    }
}
