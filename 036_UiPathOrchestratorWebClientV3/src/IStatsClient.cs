namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IStatsClient
    {
        /// <summary>
        /// Provides a list of statistics about the Orchestrator items
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<CountStats>>> GetCountStatsAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Provides a list of statistics about the sessions
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<CountStats>>> GetSessionsStatsAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Provides a list of statistics about the jobs
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<CountStats>>> GetJobsStatsAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Provides a list of statistics about the licenses
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<LicenseStatsModel>>> GetLicenseStatsAsync(System.Nullable<int> tenantId = null, System.Nullable<int> days = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Provides a list of statistics about device usage
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<ConsumptionLicenseStatsModel>>> GetConsumptionLicenseStatsAsync(System.Nullable<int> tenantId = null, System.Nullable<int> days = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Provides a list of statistics about utilization for a folder
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<FolderAssignmentStatsDto>> GetFolderStatsAsync(System.Nullable<long> folderId = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
