using System;
using System.Collections.Generic;
using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IQueuesMonitoringClient
    {
        /// <summary>Gets the health state records for the specified queues.</summary>
        /// <param name="filters">Search parameters</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<HealthStateDataOfQueueHealthStateData>> GetQueuesHealthStateAsync(QueuesMonitoringFilters filters, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the count of queue items with the New or InProgress statuses, by priority.</summary>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantId">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIds">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutes">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIds">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<UnprocessedItemsCounts>> GetUnprocessedItemsCountsAsync(bool? includeSubfolders = default, int? tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, int? timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the count of queue items with the Failed, Abandoned or Successful statuses, by priority.</summary>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantId">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIds">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutes">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIds">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ProcessedItemsCounts>> GetProcessedItemsCountsAsync(bool? includeSubfolders = default, int? tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, int? timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the evolution of the number of queue items with the Failed, Abandoned or Successful statuses, over the last 5 minute intervals.</summary>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantId">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIds">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutes">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIds">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<ProcessedItemsEvolutionInfo>>> GetProcessedItemsEvolutionAsync(bool? includeSubfolders = default, int? tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, int? timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the details table for queue and processes using parker.</summary>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantIdQuery">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIdsQuery">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutesQuery">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIdsQuery">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <param name="orderBy">Optional: The property to sort the records by. Allowed values: newItemsCount, inProgressItemsCount, abandonedItemsCount,                                 failedItemsCount, successfulItemsCount, processID, entityName, mean_TransactionTime, stDev_TransactionTime,                                 processingratio, retryRate, worstCaseItemProcessingTime. Required: No</param>
        /// <param name="direction">Optional: The direction by which to order the returned records: either ascending ('asc') or descending ('desc').             Required: No</param>
        /// <param name="searchParam">Optional: String that will be searched in the queue name. Required: No</param>
        /// <param name="pageSize">Optional: The maximum amount of records returned after the ordering. Default is 0 (all). Required: No</param>
        /// <param name="pageNo">Optional: Page number that needs to be fetched. Default is 1. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<PagedDataOfQueueDetailsRow>> GetQueuesTableAsync(bool? includeSubfolders = default, int? tenantIdQuery = default, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = default, int? timeFrameMinutesQuery = default, System.Collections.Generic.IEnumerable<long> entityIdsQuery = default, QueuesTableSortableColumn? orderBy = default, SortDirection? direction = default, string searchParam = default, int? pageSize = default, int? pageNo = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets historical timing information for a given queue.</summary>
        /// <param name="entityId">Optional: ID of the queue definition. If not provided, data for all queues will be queried.</param>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantId">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIds">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutes">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIds">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<QueueTiming>> GetQueueTimingAsync(long? entityId = default, bool? includeSubfolders = default, int? tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, int? timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the queue items progress (counts for items with the Failed, Abandoned or Successful statuses) for a given queue.</summary>
        /// <param name="entityId">Optional: ID of the queue definition. If not provided, data for all queues will be queried.</param>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantId">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIds">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutes">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIds">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<QueueItemsProgress>> GetQueueItemsProgressAsync(long? entityId = default, bool? includeSubfolders = default, int? tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, int? timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the queue dynamics (processing ratio, retry rate) for a given queue.</summary>
        /// <param name="entityId">Optional: ID of the queue definition. If not provided, data for all queues will be queried.</param>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantId">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIds">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutes">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIds">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<QueueDynamics>> GetQueueDynamicsAsync(long? entityId = default, bool? includeSubfolders = default, int? tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, int? timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the evolution of the queue retry rate for a given queue.</summary>
        /// <param name="entityId">Optional: ID of the queue definition. If not provided, data for all queues will be queried.</param>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantId">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIds">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutes">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIds">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<QueueRetryRate>>> GetQueueRetryRateAsync(long? entityId = default, bool? includeSubfolders = default, int? tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, int? timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Gets the remaining new queue items count for a given queue, by priority.</summary>
        /// <param name="entityId">Optional: ID of the queue definition. If not provided, data for all queues will be queried.</param>
        /// <param name="includeSubfolders">Optional: Whether to agregate  counts from folder's subfolders. Default is false. This value is overriden by  'organizationUnitIds' if it is not null. Required: No</param>
        /// <param name="tenantId">Optional: ID of the tenant to filter the records for. Required: No</param>
        /// <param name="organizationUnitIds">Optional: Identifiers of the organization units to filter the records for. Required: No</param>
        /// <param name="timeFrameMinutes">Optional: Filter the records by how old they are in minutes. Default is 10080 (7 days). Allowed range: 60 (1 hour) - 1440 (1 day). Required: No</param>
        /// <param name="entityIds">Optional: IDs of the queue definitions to filter the records for. Required: No</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<RemainingItemsCounts>> GetRemainingItemsCountsAsync(long? entityId = default, bool? includeSubfolders = default, int? tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, int? timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
