using System;
using System.Collections.Generic;
using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IResourceSearchClient
    {
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<EntityModelPaginationResult>> GetResourcesAsync(ResourceSearchFiltersDto resourceSearchFiltersDto, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TagNameModelPaginationResult>> GetTagsAsync(TagSearchFiltersDto tagSearchFiltersDto, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<TagValueModelPaginationResult>> GetTagValuesAsync(TagValueSearchFiltersDto tagValueSearchFiltersDto, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<TagDto>>> ValidateTagsAsync(System.Collections.Generic.IEnumerable<TagDto> tags, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<TagNameModel>>> GetEntityTagsAsync(System.Guid? entityKey = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
