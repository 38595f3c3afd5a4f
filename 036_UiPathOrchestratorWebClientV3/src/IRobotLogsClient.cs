using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IRobotLogsClient
    {
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfLogDto>> GetAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfLong>> GetTotalCountAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ExportModel>> ExportAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> InvalidateElasticsearchTokenAsync(string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
