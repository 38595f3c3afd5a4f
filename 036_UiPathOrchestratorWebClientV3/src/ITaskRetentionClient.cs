namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskRetentionClient
    {
        /// <summary>
        /// Get all entity retention settings
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfTaskRetentionSettingDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, System.Nullable<int> top = null, System.Nullable<int> skip = null, System.Nullable<bool> count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get an entity retention setting
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskRetentionSettingDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Update an entity retention setting
        /// </summary>
        /// <returns>The setting has been updated</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> PutAsync(long key, TaskRetentionSettingDto retention = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Remove an entity retention setting
        /// </summary>
        /// <returns>The setting has been deleted</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
