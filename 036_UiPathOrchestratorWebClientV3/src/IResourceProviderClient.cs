using System;
using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IResourceProviderClient
    {
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfTenantLevelPackage>> GetTenantPackagesAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfFolderLevelPackage>> GetFolderPackagesAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfAsset>> GetAssetsAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfProcess>> GetProcessesAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfTimeTrigger>> GetTimeTriggersAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfQueueTrigger>> GetQueueTriggersAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfQueue>> GetQueuesAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfBucket>> GetBucketsAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfTaskCatalog>> GetTaskCatalogsAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfMachine>> GetMachinesAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ResourcePaginationResultOfWebhook>> GetWebhooksAsync(int? limit = default, string cursor = default, System.DateTimeOffset? deletionMaxAge = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
