using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IReleaseRetentionClient
    {
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfReleaseRetentionSettingDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ReleaseRetentionSettingDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Update release retention settings</summary>
        /// <param name="key">The ID of the release retention setting to update.</param>
        /// <param name="retention">The properties of the release retention setting to update.</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> PutAsync(long key, ReleaseRetentionSettingDto retention = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Delete release retention settings</summary>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
