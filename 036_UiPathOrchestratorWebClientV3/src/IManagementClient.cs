namespace UiPath.Orchestrator.Web.ClientV3
{
    using Microsoft.Rest;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Management operations
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IManagementClient
    {
        /// <summary>
        /// Gets a list of all custom tables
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
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<TableDto>>> GetTablesAsync(string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets a list of all Tables used by an Optional Service
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='optionalServiceName'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<OptionalServiceTablesDto>> GetOptionalServiceTablesAsync(System.Nullable<OptionalServiceName> optionalServiceName = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets Orchestrator's Schema version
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
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ToolVersionDto>> GetToolVersionAsync(string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the description of all background tasks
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
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<BackgroundTasksDescriptorDto>>> GetBackgroundTasksDescriptorsAsync(System.Nullable<int> tenantId = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
