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
    /// Licensing methods
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ILicensingClient
    {
        /// <summary>
        /// Acquire a license for the provided userKey and packageProfile
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='dto'>
        /// ConsumptionLicenseDto
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<LicenseResultDto>> AcquireAsync(ConsumptionLicenseDto dto, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Release a license for the provided token
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='dto'>
        /// ConsumptionLicenseDto
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<LicenseResultDto>> ReleaseAsync(ConsumptionLicenseDto dto, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
