namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IRobotsMonitoringClient
    {
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<HealthStateDataOfRobotHealthStateData>> GetRobotsHealthStateAsync(RobotsMonitoringFilters filters, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RobotsStateCounts>> GetRobotsStateCountsAsync(int? robotType = null, long? environmentId = null, int? tenantId = null, System.Collections.Generic.IEnumerable<long> organizationUnitIds = null, int? timeFrameMinutes = null, System.Collections.Generic.IEnumerable<long> entityIds = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PagedDataOfRobotDetailsRow>> GetRobotsTableAsync(int? robotType = null, long? environmentId = null, int? tenantIdQuery = null, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = null, int? timeFrameMinutesQuery = null, System.Collections.Generic.IEnumerable<long> entityIdsQuery = null, RobotTableSortableColumn? orderBy = null, SortDirection? direction = null, string searchParam = null, int? pageSize = null, int? pageNo = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PagedDataOfRuntimeDetails>> GetRuntimesTableAsync(int? robotType = null, long? environmentId = null, int? tenantIdQuery = null, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = null, int? timeFrameMinutesQuery = null, System.Collections.Generic.IEnumerable<long> entityIdsQuery = null, RuntimesTableSortableColumn? orderBy = null, SortDirection? direction = null, string searchParam = null, int? pageSize = null, int? pageNo = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RuntimesCounts>> GetRuntimesCountsAsync(int? robotType = null, long? environmentId = null, int? tenantId = null, System.Collections.Generic.IEnumerable<long> organizationUnitIds = null, int? timeFrameMinutes = null, System.Collections.Generic.IEnumerable<long> entityIds = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RobotDetails>> GetRobotDetailsAsync(long? entityId = null, bool? includeSubfolders = null, int? tenantId = null, System.Collections.Generic.IEnumerable<long> organizationUnitIds = null, int? timeFrameMinutes = null, System.Collections.Generic.IEnumerable<long> entityIds = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<CurrentJobTiming>> GetRobotCurrentJobTimingAsync(long? entityId = null, bool? includeSubfolders = null, int? tenantId = null, System.Collections.Generic.IEnumerable<long> organizationUnitIds = null, int? timeFrameMinutes = null, System.Collections.Generic.IEnumerable<long> entityIds = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RobotQueueItemsStats>> GetRobotQueueItemsStatsAsync(long? entityId = null, bool? includeSubfolders = null, int? tenantId = null, System.Collections.Generic.IEnumerable<long> organizationUnitIds = null, int? timeFrameMinutes = null, System.Collections.Generic.IEnumerable<long> entityIds = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<RobotJobsStats>> GetRobotJobsStatsAsync(long? entityId = null, bool? includeSubfolders = null, int? tenantId = null, System.Collections.Generic.IEnumerable<long> organizationUnitIds = null, int? timeFrameMinutes = null, System.Collections.Generic.IEnumerable<long> entityIds = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

    }
}
