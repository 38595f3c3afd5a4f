namespace UiPath.Orchestrator.Web.ClientV3
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Jobs monitoring methods.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IJobsMonitoringClient
    {
        /// <summary>
        /// Gets the list of processes in a selected period and the distribution of job
        /// states that belong to each one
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
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<HealthStateDataOfProcessHealthStateData>> GetProcessesHealthStateAsync(ProcessesMonitoringFilters filters, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the number of jobs in each state for a selected period
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='environmentId'>
        /// ID of the environment the process is in
        /// </param>
        /// <param name='includeSubfolders'>
        /// If the charts include the jobs from the subfolders or not
        /// </param>
        /// <param name='tenantId'>
        /// Restrict monitoring on the Tenants with this Ids
        /// </param>
        /// <param name='organizationUnitIds'>
        /// The IDs of the OrganizationUnits for which to return the data
        /// </param>
        /// <param name='timeFrameMinutes'>
        /// The time range given in minutes
        /// </param>
        /// <param name='entityIds'>
        /// The IDs of the Entities for which to return the monitoring data
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<JobsCounts>> GetJobsCountsAsync(System.Nullable<long> environmentId = default, System.Nullable<bool> includeSubfolders = default, System.Nullable<int> tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, System.Nullable<int> timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the evolution of running jobs numbers for a selected period
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='environmentId'>
        /// ID of the environment the process is in
        /// </param>
        /// <param name='includeSubfolders'>
        /// If the charts include the jobs from the subfolders or not
        /// </param>
        /// <param name='tenantId'>
        /// Restrict monitoring on the Tenants with this Ids
        /// </param>
        /// <param name='organizationUnitIds'>
        /// The IDs of the OrganizationUnits for which to return the data
        /// </param>
        /// <param name='timeFrameMinutes'>
        /// The time range given in minutes
        /// </param>
        /// <param name='entityIds'>
        /// The IDs of the Entities for which to return the monitoring data
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<RunningJobsEvolution>>> GetRunningJobsEvolutionAsync(System.Nullable<long> environmentId = default, System.Nullable<bool> includeSubfolders = default, System.Nullable<int> tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, System.Nullable<int> timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the list of queues and the distribution of jobs in each one, in a
        /// selected period
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='environmentId'>
        /// ID of the environment the process is in
        /// </param>
        /// <param name='includeSubfolders'>
        /// If the charts include the jobs from the subfolders or not
        /// </param>
        /// <param name='tenantIdQuery'>
        /// Restrict monitoring on the Tenants with this Ids
        /// </param>
        /// <param name='organizationUnitIdsQuery'>
        /// The IDs of the OrganizationUnits for which to return the data
        /// </param>
        /// <param name='timeFrameMinutesQuery'>
        /// The time range given in minutes
        /// </param>
        /// <param name='entityIdsQuery'>
        /// The IDs of the Entities for which to return the monitoring data
        /// </param>
        /// <param name='orderBy'>
        /// </param>
        /// <param name='direction'>
        /// </param>
        /// <param name='searchParam'>
        /// </param>
        /// <param name='pageSize'>
        /// </param>
        /// <param name='pageNo'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PagedDataOfScheduledJobsCounts>> GetScheduledJobsCountsAsync(System.Nullable<long> environmentId = default, System.Nullable<bool> includeSubfolders = default, System.Nullable<int> tenantIdQuery = default, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = default, System.Nullable<int> timeFrameMinutesQuery = default, System.Collections.Generic.IEnumerable<long> entityIdsQuery = default, System.Nullable<ScheduledCountsTableSortableColumn> orderBy = default, System.Nullable<SortDirection> direction = default, string searchParam = default, System.Nullable<int> pageSize = default, System.Nullable<int> pageNo = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the total number of finished jobs for a selected period
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='environmentId'>
        /// ID of the environment the process is in
        /// </param>
        /// <param name='includeSubfolders'>
        /// If the charts include the jobs from the subfolders or not
        /// </param>
        /// <param name='tenantId'>
        /// Restrict monitoring to the Tenants with this Ids
        /// </param>
        /// <param name='organizationUnitIds'>
        /// The IDs of the OrganizationUnits for which to return the data
        /// </param>
        /// <param name='timeFrameMinutes'>
        /// The time range given in minutes
        /// </param>
        /// <param name='entityIds'>
        /// The IDs of the Entities for which to return the monitoring data
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<FinishedJobsCounts>> GetFinishedJobsCountsAsync(System.Nullable<long> environmentId = default, System.Nullable<bool> includeSubfolders = default, System.Nullable<int> tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, System.Nullable<int> timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the evolution of finished jobs numbers for a selected period
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='environmentId'>
        /// ID of the environment the process is in
        /// </param>
        /// <param name='includeSubfolders'>
        /// If the charts include the jobs from the subfolders or not
        /// </param>
        /// <param name='tenantId'>
        /// Restrict monitoring on the Tenants with this Ids
        /// </param>
        /// <param name='organizationUnitIds'>
        /// The IDs of the OrganizationUnits for which to return the data
        /// </param>
        /// <param name='timeFrameMinutes'>
        /// The time range given in minutes
        /// </param>
        /// <param name='entityIds'>
        /// The IDs of the Entities for which to return the monitoring data
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<FinishedJobsEvolution>>> GetFinishedJobsEvolutionAsync(System.Nullable<long> environmentId = default, System.Nullable<bool> includeSubfolders = default, System.Nullable<int> tenantId = default, System.Collections.Generic.IEnumerable<long> organizationUnitIds = default, System.Nullable<int> timeFrameMinutes = default, System.Collections.Generic.IEnumerable<long> entityIds = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the number of jobs finished for a selected time range for each process
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='environmentId'>
        /// ID of the environment the process is in
        /// </param>
        /// <param name='includeSubfolders'>
        /// If the charts include the jobs from the subfolders or not
        /// </param>
        /// <param name='tenantIdQuery'>
        /// Restrict monitoring on the Tenants with this Ids
        /// </param>
        /// <param name='organizationUnitIdsQuery'>
        /// The IDs of the OrganizationUnits for which to return the data
        /// </param>
        /// <param name='timeFrameMinutesQuery'>
        /// The time range given in minutes
        /// </param>
        /// <param name='entityIdsQuery'>
        /// The IDs of the Entities for which to return the monitoring data
        /// </param>
        /// <param name='orderBy'>
        /// </param>
        /// <param name='direction'>
        /// </param>
        /// <param name='searchParam'>
        /// </param>
        /// <param name='pageSize'>
        /// </param>
        /// <param name='pageNo'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PagedDataOfProcessJobsCounts>> GetProcessJobsCountsAsync(System.Nullable<long> environmentId = default, System.Nullable<bool> includeSubfolders = default, System.Nullable<int> tenantIdQuery = default, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = default, System.Nullable<int> timeFrameMinutesQuery = default, System.Collections.Generic.IEnumerable<long> entityIdsQuery = default, System.Nullable<ProcessCountsTableSortableColumn> orderBy = default, System.Nullable<SortDirection> direction = default, string searchParam = default, System.Nullable<int> pageSize = default, System.Nullable<int> pageNo = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the list of processes and their details
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='environmentId'>
        /// ID of the environment the process is in
        /// </param>
        /// <param name='includeSubfolders'>
        /// If the charts include the jobs from the subfolders or not
        /// </param>
        /// <param name='tenantIdQuery'>
        /// Restrict monitoring on the Tenants with this Ids
        /// </param>
        /// <param name='organizationUnitIdsQuery'>
        /// The IDs of the OrganizationUnits for which to return the data
        /// </param>
        /// <param name='timeFrameMinutesQuery'>
        /// The time range given in minutes
        /// </param>
        /// <param name='entityIdsQuery'>
        /// The IDs of the Entities for which to return the monitoring data
        /// </param>
        /// <param name='orderBy'>
        /// </param>
        /// <param name='direction'>
        /// </param>
        /// <param name='searchParam'>
        /// </param>
        /// <param name='pageSize'>
        /// </param>
        /// <param name='pageNo'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PagedDataOfProcessDetails>> GetProcessesTableAsync(System.Nullable<long> environmentId = default, System.Nullable<bool> includeSubfolders = default, System.Nullable<int> tenantIdQuery = default, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = default, System.Nullable<int> timeFrameMinutesQuery = default, System.Collections.Generic.IEnumerable<long> entityIdsQuery = default, System.Nullable<ProcessTableSortableColumn> orderBy = default, System.Nullable<SortDirection> direction = default, string searchParam = default, System.Nullable<int> pageSize = default, System.Nullable<int> pageNo = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the list of finished jobs and their details
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='entityId'>
        /// </param>
        /// <param name='includeSubfolders'>
        /// If the charts include the jobs from the subfolders or not
        /// </param>
        /// <param name='tenantIdQuery'>
        /// Restrict monitoring on the Tenants with this Ids
        /// </param>
        /// <param name='organizationUnitIdsQuery'>
        /// The IDs of the OrganizationUnits for which to return the data
        /// </param>
        /// <param name='timeFrameMinutesQuery'>
        /// The time range given in minutes
        /// </param>
        /// <param name='entityIdsQuery'>
        /// The IDs of the Entities for which to return the monitoring data
        /// </param>
        /// <param name='orderBy'>
        /// </param>
        /// <param name='direction'>
        /// </param>
        /// <param name='searchParam'>
        /// </param>
        /// <param name='pageSize'>
        /// </param>
        /// <param name='pageNo'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<PagedDataOfFinishedJobDetails>> GetFinishedJobsDetailsAsync(System.Nullable<long> entityId = default, System.Nullable<bool> includeSubfolders = default, System.Nullable<int> tenantIdQuery = default, System.Collections.Generic.IEnumerable<long> organizationUnitIdsQuery = default, System.Nullable<int> timeFrameMinutesQuery = default, System.Collections.Generic.IEnumerable<long> entityIdsQuery = default, System.Nullable<FinishedJobsTableSortableColumn> orderBy = default, System.Nullable<SortDirection> direction = default, string searchParam = default, System.Nullable<int> pageSize = default, System.Nullable<int> pageNo = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
