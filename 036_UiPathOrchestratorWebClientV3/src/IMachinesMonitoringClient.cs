namespace UiPath.Orchestrator.Web.ClientV3
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Machines monitoring methods.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IMachinesMonitoringClient
    {
        /// <summary>
        /// Gets the list of machines and their health states for a selected period
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='filters'>
        /// The monitoring filter
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<HealthStateDataOfMachineHealthStateData>> GetMachinesHealthStateAsync(MachinesMonitoringFilters filters, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
