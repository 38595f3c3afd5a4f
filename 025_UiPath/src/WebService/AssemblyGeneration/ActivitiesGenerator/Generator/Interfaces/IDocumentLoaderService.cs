/*
 * Loads a web service document from a URI, or from supplied text plus its URI, returning a result
 * that carries the document or an error.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces
{
    public interface IDocumentLoaderService
    {
        Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadServiceDocumentAsync(
                string documentUri, CancellationToken ct);

        Task<WebServiceGenericResult<IWebDocument<IClientInfo<BaseActivityModel>>>> LoadServiceDocumentTextAsync(
            string documentUri, string text, CancellationToken ct);
    }
}
