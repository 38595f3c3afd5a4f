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
    /// Machines operations
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IMachinesClient
    {
        /// <summary>
        /// Gets list of all Machines
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='filter'>
        /// Filter results as specified by OData
        /// </param>
        /// <param name='orderby'>
        /// Results ordering as specified by OData
        /// </param>
        /// <param name='top'>
        /// Used to specify how many items to return. Used for pagination.
        /// </param>
        /// <param name='skip'>
        /// Used to specify how many items to skip. Used for pagination.
        /// </param>
        /// <param name='count'>
        /// True if OData should return count on the items in that entity set
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfExtendedMachineDto>> GetAsync(string api_version = default, string select = default, string expand = default, string filter = default, string orderby = default, System.Nullable<int> top = default, System.Nullable<int> skip = default, System.Nullable<bool> count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Creates a new machine
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='machineDto'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<MachineDto>> PostAsync(MachineDto machineDto = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets a machine by id
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='key'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<MachineDto>> GetByIdAsync(long key, string api_version = default, string select = default, string expand = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates all information about an existent machine
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='key'>
        /// </param>
        /// <param name='machineDto'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<MachineDto>> PutAsync(long key, MachineDto machineDto = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates the information about an existent machine
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='key'>
        /// </param>
        /// <param name='machineDto'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> PatchAsync(long key, MachineDto machineDto = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes an existing machine
        /// </summary>
        /// <param name='key'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(long key, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets a machine by key
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='identifier'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='filter'>
        /// Filter results as specified by OData
        /// </param>
        /// <param name='orderby'>
        /// Results ordering as specified by OData
        /// </param>
        /// <param name='top'>
        /// Used to specify how many items to return. Used for pagination.
        /// </param>
        /// <param name='skip'>
        /// Used to specify how many items to skip. Used for pagination.
        /// </param>
        /// <param name='count'>
        /// True if OData should return count on the items in that entity set
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<MachineDto>> GetByKeyAsync(System.Guid identifier, string api_version = default, string select = default, string expand = default, string filter = default, string orderby = default, System.Nullable<int> top = default, System.Nullable<int> skip = default, System.Nullable<bool> count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Tenant RUs status.
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<TenantRUsUsageDto>> GetTenantRobotUnitsBalanceAsync(string api_version = default, string select = default, string expand = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Bulk machines deleted
        /// </summary>
        /// <param name='machinesDeleteBulk'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteBulkAsync(MachineDeleteBulkRequest machinesDeleteBulk = default, string api_version = default, string select = default, string expand = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets all machine runtimes assigned to a folder
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='folderId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='filter'>
        /// Filter results as specified by OData
        /// </param>
        /// <param name='orderby'>
        /// Results ordering as specified by OData
        /// </param>
        /// <param name='count'>
        /// True if OData should return count on the items in that entity set
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfMachineRuntimeDto>> GetRuntimesForFolderAsync(long folderId, string api_version = default, string select = default, string expand = default, string filter = default, string orderby = default, System.Nullable<bool> count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets all machines that are assigned to the folder
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='folderId'>
        /// </param>
        /// <param name='robotId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='filter'>
        /// Filter results as specified by OData
        /// </param>
        /// <param name='orderby'>
        /// Results ordering as specified by OData
        /// </param>
        /// <param name='top'>
        /// Used to specify how many items to return. Used for pagination.
        /// </param>
        /// <param name='skip'>
        /// Used to specify how many items to skip. Used for pagination.
        /// </param>
        /// <param name='count'>
        /// True if OData should return count on the items in that entity set
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfMachineDto>> GetAssignedMachinesAsync(long folderId, System.Nullable<long> robotId = default, string api_version = default, string select = default, string expand = default, string filter = default, string orderby = default, System.Nullable<int> top = default, System.Nullable<int> skip = default, System.Nullable<bool> count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Checks if the tenant can add Serverless processes, based on the tenant units
        /// license
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfBoolean>> CanAddServerlessAsync(string api_version = default, string select = default, string expand = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
