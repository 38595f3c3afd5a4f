using Microsoft.Rest;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Orchestrator.Web.ClientV3
{
    /// <summary>
    /// Handles authorization API calls
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IAuthorizationClient
    {
        /// <summary>Authorizes folder permission for current user.</summary>
        /// <param name="permissionName">Permission name to authorize.</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>No Content - authorization successful</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> FolderPermissionAsync(string permissionName = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Authorizes tenant permission for current user.</summary>
        /// <param name="permissionName">Permission name to authorize.</param>
        /// <param name="api_version">Api version.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>No Content - authorization successful</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.ODataErrorOfErrorResponseException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> TenantPermissionAsync(string permissionName = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
