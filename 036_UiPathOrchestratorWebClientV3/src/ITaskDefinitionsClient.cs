namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskDefinitionsClient
    {
        /// <summary>
        /// Gets task definition by id
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskDefinitionDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a task definition
        /// </summary>
        /// <returns>Task definition deleted successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteAsync(long key, System.Nullable<long> taskDefinitionVersion = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets all task definitions
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfTaskDefinitionDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, System.Nullable<int> top = null, System.Nullable<int> skip = null, System.Nullable<bool> count = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Creates a new task definition
        /// </summary>
        /// <returns>Task definition created successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskDefinitionDto>> CreateTaskDefinitionAsync(TaskDefinitionRequest taskDefinitionRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Updates a task definition
        /// </summary>
        /// <returns>Task definition updated successfully</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> UpdateTaskDefinitionAsync(long key, TaskDefinitionRequest taskDefinitionRequest = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets all versions of a task
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskDefintionVersionDto>> GetTaskDefinitionVersionsAsync(long id, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);        }
}
