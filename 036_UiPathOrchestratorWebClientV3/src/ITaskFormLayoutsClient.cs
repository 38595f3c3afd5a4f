namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskFormLayoutsClient
    {
        /// <summary>
        /// Gets task form layout by id
        /// </summary>
        /// <returns>Task form layout found successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskFormLayoutsDto>> GetByIdAsync(System.Nullable<long> formLayoutId = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets task form layout by guid
        /// </summary>
        /// <returns>Task form layout found successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskFormLayoutsDto>> GetByGuidAsync(System.Nullable<System.Guid> formLayoutGuid = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Creates a new task form layout
        /// </summary>
        /// <returns>Task form layout created successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskFormLayoutsDto>> CreateTaskFormLayoutAsync(TaskFormLayoutCreateRequest taskFormLayoutCreateRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
