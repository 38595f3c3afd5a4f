namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ITaskFormsClient
    {
        /// <summary>
        /// Create a form task.
        /// </summary>
        /// <returns>Form task created successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskDataDto>> CreateFormTaskAsync(FormTaskCreateRequest formTaskCreateRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the task details together with the form layout.
        /// </summary>
        /// <returns>Form task was completed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskFormDto>> GetTaskFormByIdAsync(System.Nullable<long> taskId = null, System.Nullable<bool> expandOnFormLayout = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the task details but without the form layout.
        /// </summary>
        /// <returns>Form task was completed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TaskDataDto>> GetTaskDataByIdAsync(System.Nullable<long> taskId = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Completes an action task.
        /// </summary>
        /// <returns>Action task was completed</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> CompleteTaskAsync(TaskCompletionRequest taskCompletionRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Bulk completes an action task.
        /// </summary>
        /// <returns>Action task was completed</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<BulkOperationErrorResponse>>> BulkCompleteTasksAsync(BulkTasksCompletionRequest bulkTasksCompletionRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Saves the task data
        /// </summary>
        /// <returns>Task data was saved</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> SaveTaskDataAsync(TaskDataSaveRequest taskDataSaveRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Bulk update tasks data
        /// </summary>
        /// <returns>Tasks data was saved</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> BulkUpdateTasksAsync(BulkTasksDataUpdateRequest bulkTasksDataUpdateRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Saves the task data and reassigns it to the same group or to a different user.
        /// </summary>
        /// <returns>Task data was saved and task was reassigned</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> SaveAndReassignTaskAsync(TaskSaveAndReassignmentRequest taskSaveAndReassignmentRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
