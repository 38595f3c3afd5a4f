using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Orchestrator.Web.ClientV3
{
    /// <summary>
    /// Handle CRUD operations for <see cref="Microsoft.AspNetCore.OData.Query.With{TEntity}" />
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IAppTasksClient
    {
        /// <param name="taskId">The app task identifier.</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.AppTasksDataDto>> GetAppTaskByIdAsync(long? taskId = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="appTasksCreateRequest">An object with fields used to create a new App Task.</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.AppTasksDataDto>> CreateAppTaskAsync(UiPath.Orchestrator.Web.ClientV3.AppTasksCreateRequest appTasksCreateRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="taskDataSaveRequest"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SaveAppTasksDataAsync(UiPath.Orchestrator.Web.ClientV3.TaskDataSaveRequest taskDataSaveRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="taskSaveAndReassignmentRequest"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> SaveAndReassignAppTasksAsync(UiPath.Orchestrator.Web.ClientV3.TaskSaveAndReassignmentRequest taskSaveAndReassignmentRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="taskCompletionRequest"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> CompleteAppTaskAsync(UiPath.Orchestrator.Web.ClientV3.TaskCompletionRequest taskCompletionRequest, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
