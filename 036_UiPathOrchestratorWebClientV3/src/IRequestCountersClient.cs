using System;
using System.Collections.Generic;
using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IRequestCountersClient
    {
        /// <summary>Returns an alert if job request counters for endpoints are close to their maximum allowed per minute.</summary>
        /// <param name="endpoint">Optional: The endpoint to retrieve counters for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<EndpointCounters>> GetEndpointCountersAsync(RateLimitEndpoint? endpoint = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Returns job request counters from processed jobs.</summary>
        /// <param name="endpoint">Optional: The endpoint to retrieve counters for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<JobRequestCountersDto>>> GetJobsAsync(System.DateTimeOffset? startMinute = default, RateLimitEndpoint? endpoint = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Start request counters export.</summary>
        /// <param name="options">Optional: Export options. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ExportModel>> StartExportAsync(StartExportDto options, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
