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
    public interface IAuditLogsClient
    {
        /// <param name="auditedService">The audited service (e.g. Jobs or Processes). If set, it will return audit logs on all services available up to specified service. If not set and resource path does not define the audited service, then it returns on all audited services available to the user.</param>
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
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ODataValueOfIEnumerableOfAuditLogDto>> GetAsync(UiPath.Orchestrator.Web.ClientV3.AuditedService? auditedService = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="auditedService">The audited service (e.g. Jobs or Processes). If set, it will return audit logs on all services available up to specified service. If not set and resource path does not define the audited service, then it returns on all audited services available to the user.</param>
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
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ODataValueOfLong>> GetTotalCountAsync(UiPath.Orchestrator.Web.ClientV3.AuditedService? auditedService = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="auditedService">The audited service (e.g. Jobs or Processes). If set, it will return audit logs on all services available up to specified service. If not set and resource path does not define the audited service, then it returns on all audited services available to the user.</param>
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
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ExportModel>> ExportAsync(UiPath.Orchestrator.Web.ClientV3.AuditedService? auditedService = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="auditLogId"></param>
        /// <param name="auditedService">The audited service (e.g. Jobs or Processes). If set, it will return audit logs on all services available up to specified service. If not set and resource path does not define the audited service, then it returns on all audited services available to the user.</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="select">Select properties to be returned.</param>
        /// <param name="expand">Expand related entities.</param>
        /// <param name="filter">Filter items by property values.</param>
        /// <param name="orderby">Order items by property values.</param>
        /// <param name="count">Include count of items.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>OK</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<UiPath.Orchestrator.Web.ClientV3.ODataValueOfIEnumerableOfAuditLogEntityDto>> GetAuditLogDetailsAsync(long auditLogId, UiPath.Orchestrator.Web.ClientV3.AuditedService? auditedService = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
