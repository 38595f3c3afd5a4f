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
    /// Tenant Migration Management
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IMigrationClient
    {
        /// <summary>
        /// Gets compatibility report based on a request
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantKey'>
        /// Tenant  identifier
        /// </param>
        /// <param name='role'>
        /// Migrator role
        /// </param>
        /// <param name='request'>
        /// Migration request parameters
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantMigrationCompatibilityResponse>> GetCompatibilityReportAsync(string tenantKey, TenantMigrationRole role, TenantMigrationRequest request, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Performs a pre data move operation and creates snapshots data
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantKey'>
        /// Tenant  identifier
        /// </param>
        /// <param name='role'>
        /// Migrator role
        /// </param>
        /// <param name='request'>
        /// Migration request parameters
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantMigrationDataMoveResponse>> PerformPreMaintenanceDataMoveAsync(string tenantKey, TenantMigrationRole role, TenantMigrationDataMoveRequest request, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Performs data move
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantKey'>
        /// Tenant  identifier
        /// </param>
        /// <param name='role'>
        /// Migrator role
        /// </param>
        /// <param name='request'>
        /// Migration request parameters
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantMigrationDataMoveResponse>> PerformDataMoveAsync(string tenantKey, TenantMigrationRole role, TenantMigrationDataMoveRequest request, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Set Tenant in maintenance mode
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantKey'>
        /// Tenant  identifier
        /// </param>
        /// <param name='role'>
        /// Migrator role
        /// </param>
        /// <param name='request'>
        /// Migration request parameters
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantMigrationResponse>> SetTenantMaintenanceModeAsync(string tenantKey, TenantMigrationRole role, TenantMigrationRequest request, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Invokes tenant migration finalize operation
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantKey'>
        /// Tenant  identifier
        /// </param>
        /// <param name='role'>
        /// Migrator role
        /// </param>
        /// <param name='request'>
        /// Migration request parameters
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantMigrationResponse>> FinalizeMigrationAsync(string tenantKey, TenantMigrationRole role, TenantMigrationRequest request, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Invokes tenant migration rollback operation on the specified Tenant
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantKey'>
        /// Tenant  identifier
        /// </param>
        /// <param name='role'>
        /// Migrator role
        /// </param>
        /// <param name='request'>
        /// Migration request parameters
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantMigrationResponse>> RollbackMigrationAsync(string tenantKey, TenantMigrationRole role, TenantMigrationDataMoveRequest request, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Invokes tenant migration cleanup operation on the specified Tenant
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantKey'>
        /// Tenant  identifier
        /// </param>
        /// <param name='request'>
        /// Migration request parameters
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantMigrationResponse>> CleanupMigrationAsync(string tenantKey, TenantMigrationDataMoveRequest request, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets tenant migration properties
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='tenantKey'>
        /// Tenant identifier
        /// </param>
        /// <param name='role'>
        /// Migrator role
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantMigrationPropertiesResponse>> GetMigrationPropertiesAsync(string tenantKey, TenantMigrationRole role, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
