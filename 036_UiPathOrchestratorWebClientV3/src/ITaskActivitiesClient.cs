namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskActivitiesClient
    {
        /// <summary>
        /// Gets task activities by task id
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfTaskActivityDto>> GetByTaskIdAsync(long taskId, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, System.Nullable<int> top = null, System.Nullable<int> skip = null, System.Nullable<bool> count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Creates a new task activity
        /// </summary>
        /// <returns>Activity created successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskActivityDto>> CreateTaskActivityAsync(TaskActivityCreateRequest taskActivityCreateRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);        }
}
