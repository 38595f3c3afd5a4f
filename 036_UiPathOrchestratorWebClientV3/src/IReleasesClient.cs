using System;
using System.Collections.Generic;
using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IReleasesClient
    {
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteByKeyAsync(System.Guid? key = default, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key">The property key</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ReleaseDto>> GetByIdAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Updates a release</summary>
        /// <param name="key">The release ID</param>
        /// <param name="release">The new release</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> PatchAsync(long key, ReleaseDto release = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Updates a release</summary>
        /// <param name="key">The property key</param>
        /// <param name="release">Release properties</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ReleaseDto>> PutAsync(long key, ReleaseDto release = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Removes a release</summary>
        /// <param name="key">Release Id</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteAsync(long key, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="identifier">The property identifier</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ReleaseDto>> GetByKeyAsync(System.Guid identifier, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get all releases</summary>
        /// <param name="mandatoryPermissions">What permissions should the releases have</param>
        /// <param name="atLeastOnePermissions">What permissions should the releases have</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfReleaseDto>> GetAsync(System.Collections.Generic.IEnumerable<string> mandatoryPermissions = default, System.Collections.Generic.IEnumerable<string> atLeastOnePermissions = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Creates a release</summary>
        /// <param name="release">The new release</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ReleaseDto>> PostAsync(ReleaseDto release = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key">The property key</param>
        /// <param name="specificPackageParameters">Update to specific package parameters payload</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfLong>> UpdateToSpecificPackageVersionAsync(long key, ReleasesUpdateToSpecificPackageVersionRequest specificPackageParameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfLong>> UpdateToLatestPackageVersionAsync(long key, bool? mergePackageTags = default, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="updateToLatestBulk">Update Bulk request</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<BulkOperationResponseDtoOfLong>> UpdateToLatestPackageVersionBulkAsync(ReleasesUpdateToLatestPackageVersionBulkRequest updateToLatestBulk = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="key">The property key</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfLong>> RollbackToPreviousReleaseVersionAsync(long key, bool? mergePackageTags = default, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfPackageResourceDto>> GetResourcesAsync(string processKey, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfPackageResourceDto>> GetResources2Async(long key, string processKey, long? userId = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Updates the key of a release</summary>
        /// <param name="request">Update by key request</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> UpdateByKeyAsync(ReleasesUpdateByKeyRequest request = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="parameters">Declare the new list of resources per release for validation</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<PackageResourceValidationDto>> ValidateResourcesAsync(ReleasesValidateResourcesRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="parameters">Declare the new list of resources per release for validation</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<PackageResourceValidationDto>> ValidateResources2Async(long key, ReleasesValidateResourcesRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Set the resource overwrites for ManageProcess package validation</summary>
        /// <param name="parameters">Request with all user overwrite settings</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> SetResourceUserOverwritesAsync(SetUserOverwritesRequest parameters = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Remove all resource overwrites for a user</summary>
        /// <param name="key">The key of the user to remove overwrites for.</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteUserOverwritesAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfResourceOverwriteDto>> GetReleaseUserOverwritesAsync(System.Guid? processKey = default, System.Guid? userKey = default, long? userId = default, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfReleaseUserOverwritesDto>> GetReleaseUsersOverwritesStatusAsync(long key, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="parameters">Query arguments</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfReleaseTrayBindingsModel>> GetBindingsAsync(GetReleasesBindingsRequest parameters = null, string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ReleaseGetModel>> GetReleaseAsync(long key, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ODataValueOfIEnumerableOfReleaseListModel>> ListReleasesAsync(string api_version = null, string select = null, string expand = null, string filter = null, string orderby = null, int? top = default, int? skip = default, bool? count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Creates a release</summary>
        /// <param name="command">Create order command</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<ReleaseDto>> CreateReleaseAsync(ReleaseCreateCommand command = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);

        /// <param name="command">Update Command</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> EditReleaseAsync(ReleaseUpdateCommand command = null, string api_version = null, string select = null, string expand = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
