namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IStudioWebClient
    {
        /// <summary>
        /// When a new user log in on a certified device, this endpoint will be used to try to enable the first run functionality the first time a user use the studio web feature
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<StudioWebEnableFirstRunDto>> TryEnableFirstRunAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Acquires a studio web feature license for the calling user.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> AcquireLicenseAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
