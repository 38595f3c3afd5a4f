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
    /// Maintenance operations
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IMaintenanceClient
    {
        /// <summary>
        /// Gets the maintenance status.
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<MaintenanceSetting>> GetAsync(System.Nullable<int> tenantId = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Start the maintenance.
        /// </summary>
        /// <param name='phase'>
        /// </param>
        /// <param name='force'>
        /// </param>
        /// <param name='killJobs'>
        /// </param>
        /// <param name='tenantId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> StartAsync(System.Nullable<MaintenanceState2> phase = default, System.Nullable<bool> force = default, System.Nullable<bool> killJobs = default, System.Nullable<int> tenantId = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// End the maintenance.
        /// </summary>
        /// <param name='tenantId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> EndAsync(System.Nullable<int> tenantId = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
