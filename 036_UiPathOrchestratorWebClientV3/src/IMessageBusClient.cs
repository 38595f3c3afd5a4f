namespace UiPath.Orchestrator.Web.ClientV3
{
    using Microsoft.Rest;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Sends message to bus after some actions
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IMessageBusClient
    {
        /// <summary>
        /// Trigger a publish to bus of a permission change
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PostIdentityCloudEventAsync(string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Trigger a publish to bus of a permission change
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PostRoleAssignmentsAsync(string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
