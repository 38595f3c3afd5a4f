namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskCatalogsClient
    {
        /// <summary>
        /// Gets task catalog by id
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskCatalogDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a task catalog
        /// </summary>
        /// <returns>Task definition deleted successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets all task catalogs
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfTaskCatalogDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, System.Nullable<int> top = null, System.Nullable<int> skip = null, System.Nullable<bool> count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets all task catalogs available in the folders where the user has the defined set of permissions
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfTaskCatalogDto>> GetTaskCatalogsFromFoldersWithPermissionsAsync(System.Collections.Generic.IEnumerable<string> mandatoryPermissions = null, System.Nullable<long> excludeFolderId = null, System.Nullable<bool> distinctBySelect = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, System.Nullable<int> top = null, System.Nullable<int> skip = null, System.Nullable<bool> count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Creates a new task catalog
        /// </summary>
        /// <returns>Task catalog created successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskCatalogDto>> CreateTaskCatalogAsync(TaskCatalogRequest taskCatalogRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates a task catalog
        /// </summary>
        /// <returns>Task intelligence activated successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> UpdateTaskCatalogAsync(long key, TaskCatalogRequest taskCatalogRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Shares an existing TaskCatalog to a list of providing folders
        /// </summary>
        /// <returns>TaskCatalog is shared successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> ShareToFoldersAsync(TaskCatalogFoldersShareDto taskCatalogFolders = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets non shared folders for a task catalog since the user is having write access into those folders
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<AccessibleFoldersDto>> GetFoldersForTaskCatalogAsync(long id, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets task catalog by id including the linked task definitions
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskCatalogExtendedDetailsDto>> GetTaskCatalogExtendedDetailsAsync(long taskCatalogId, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);        }
}
