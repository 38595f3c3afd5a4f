using System;
using System.Collections.Generic;
using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IQueuesSlaMonitoringClient
    {
        /// <summary>Get the paginated list of SLA predictions for queues.</summary>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds', 'searchParam', and 'pageSize' if they are not null. Required: No</param>
        /// <param name="tenantIdQuery">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIdsQuery">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutesQuery">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIdsQuery">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <param name="orderBy">Optional: The property to sort the records by. Allowed values: breachedSlasCount, noSlaCount, queueName, slaMetCount, slaProbabilisticPrediction. Required: Yes</param>
        /// <param name="direction">Optional: The direction by which to order the returned records: either ascending ('asc') or descending ('desc').             Required: Yes</param>
        /// <param name="searchParam">Optional: String that will be searched in the queue name. Required: No</param>
        /// <param name="pageSize">Optional: The maximum amount of records returned after the ordering. Default is 0 (all). Required: No</param>
        /// <param name="pageNo">Optional: Page number that needs to be fetched. Default is 1. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<PagedDataOfQueueSlaPredictionRow>> GetQueueSlaPredictionsAsync(bool? includeSubfolders = default, int? tenantIdQuery = default, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = default, int? timeFrameMinutesQuery = default, System.Collections.Generic.IEnumerable<long> entityIdsQuery = default, QueueSlaPredictionSortableColumn? orderBy = default, SortDirection? direction = default, string searchParam = default, int? pageSize = default, int? pageNo = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the SLA prediction overview records for queues.</summary>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds', 'searchParam', and 'pageSize' if they are not null. Required: No</param>
        /// <param name="tenantIdQuery">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIdsQuery">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutesQuery">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIdsQuery">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <param name="orderBy">Optional: The property to sort the records by. Allowed values: BreachedSlas, SlaMet, NoSla, QueueName, Prediction. Required: Yes</param>
        /// <param name="direction">Optional: The direction by which to order the returned records: either ascending ('asc') or descending ('desc').             Required: Yes</param>
        /// <param name="searchParam">Optional: String that will be searched in the queue name. Required: No</param>
        /// <param name="pageSize">Optional: The maximum amount of records returned after the ordering. Default is 0 (all). Required: No</param>
        /// <param name="pageNo">Optional: Page number that needs to be fetched. Default is 1. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<HealthStateDataOfQueueSlaStatusOverviewRow>> GetQueueSlaPredictionOverviewsAsync(bool? includeSubfolders = default, int? tenantIdQuery = default, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = default, int? timeFrameMinutesQuery = default, System.Collections.Generic.IEnumerable<long> entityIdsQuery = default, QueueSlaPredictionSortableColumn? orderBy = default, SortDirection? direction = default, string searchParam = default, int? pageSize = default, int? pageNo = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
