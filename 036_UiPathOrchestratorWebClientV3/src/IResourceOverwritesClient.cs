using System;
using System.Collections.Generic;
using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IResourceOverwritesClient
    {
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> SetResourceUserOverwritesAsync(SetUserOverwritesModel parameters, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Fetch user overwrites for ManageProcess package validation</summary>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<ResourceOverwriteDto>>> GetReleaseUserOverwritesAsync(System.Guid? processKey = default, System.Guid? userKey = default, long? userId = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
