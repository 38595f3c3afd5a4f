namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IStatusClient
    {
        /// <summary>
        /// Get current Orchestrator status
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> GetAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns host information if remote host is available.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<HostAvailabilityDto>> VerifyHostAvailibilityAsync(System.Uri url = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
