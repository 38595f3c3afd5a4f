using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IResourceCatalogMessageBusClient
    {
        /// <summary>Receive MessageBus event for Resource Catalogue</summary>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> ReceiveMessageAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
