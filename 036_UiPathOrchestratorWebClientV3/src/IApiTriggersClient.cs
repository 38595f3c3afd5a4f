using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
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
    public interface IApiTriggersClient
    {
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IReadOnlyList<JobDto>>> InvokeAsync(string triggerIdOrReference, UiPath.Orchestrator.Web.ClientV3.TriggerInvocationDto invokeArgs, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="showAll"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="filter">Filter items by property values.</param>
        /// <param name="orderby">Order items by property values.</param>
        /// <param name="top">Show only the first n items.</param>
        /// <param name="skip">Skip the first n items.</param>
        /// <param name="count">Include count of items.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ODataValueOfIEnumerableOfApiTriggerDto>> GetAsync(bool? showAll = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="dto"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto>> PostAsync(UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto dto = default (UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto), string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key">The unique identifier</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto>> GetByIdAsync(System.Guid key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key">The unique identifier</param>
        /// <param name="dto"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto>> PutAsync(System.Guid key, UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto dto = default (UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto), string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key">The unique identifier</param>
        /// <param name="delta"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto>> PatchAsync(System.Guid key, UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto delta = default (UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto), string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key">The unique identifier</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(System.Guid key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteUserEventTriggersAsync(System.Guid key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="request"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto>> CreateEventTriggerAsync(UiPath.Orchestrator.Web.ClientV3.CreateEventTriggerRequest request = default (UiPath.Orchestrator.Web.ClientV3.CreateEventTriggerRequest), string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key"></param>
        /// <param name="request"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto>> UpdateEventTriggerAsync(System.Guid key, UiPath.Orchestrator.Web.ClientV3.UpdateEventTriggerRequest request = default (UiPath.Orchestrator.Web.ClientV3.UpdateEventTriggerRequest), string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="releaseId"></param>
        /// <param name="userId"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ApiTriggerDto>> GetUserEventTriggerAsync(long? releaseId = default, long? userId = default, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key"></param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="filter">Filter items by property values.</param>
        /// <param name="orderby">Order items by property values.</param>
        /// <param name="count">Include count of items.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Success</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ODataValueOfIEnumerableOfReleaseUserEventTriggerStatusDto>> GetReleaseEventOverwritesStatusAsync(System.Guid key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
