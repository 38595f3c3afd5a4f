namespace UiPath.Orchestrator.Web.ClientV3
{
    using Microsoft.Rest;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Libraries operations
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ILibrariesClient
    {
        /// <summary>
        /// Returns a list of libraries in alphabetical order
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='searchTerm'>
        /// </param>
        /// <param name='feedId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='filter'>
        /// Filter results as specified by OData
        /// </param>
        /// <param name='orderby'>
        /// Results ordering as specified by OData
        /// </param>
        /// <param name='top'>
        /// Used to specify how many items to return. Used for pagination.
        /// </param>
        /// <param name='skip'>
        /// Used to specify how many items to skip. Used for pagination.
        /// </param>
        /// <param name='count'>
        /// True if OData should return count on the items in that entity set
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfLibraryDto>> GetAsync(string searchTerm = default, System.Nullable<System.Guid> feedId = default, string api_version = default, string select = default, string expand = default, string filter = default, string orderby = default, System.Nullable<int> top = default, System.Nullable<int> skip = default, System.Nullable<bool> count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns a list of library versions
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='packageId'>
        /// </param>
        /// <param name='feedId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='filter'>
        /// Filter results as specified by OData
        /// </param>
        /// <param name='orderby'>
        /// Results ordering as specified by OData
        /// </param>
        /// <param name='top'>
        /// Used to specify how many items to return. Used for pagination.
        /// </param>
        /// <param name='skip'>
        /// Used to specify how many items to skip. Used for pagination.
        /// </param>
        /// <param name='count'>
        /// True if OData should return count on the items in that entity set
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfLibraryDto>> GetVersionsAsync(string packageId, System.Nullable<System.Guid> feedId = default, string api_version = default, string select = default, string expand = default, string filter = default, string orderby = default, System.Nullable<int> top = default, System.Nullable<int> skip = default, System.Nullable<bool> count = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Deletes a library version. The version could be text (version or date) or 'all'
        /// to delete all versions
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='key'>
        /// </param>
        /// <param name='feedId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteAsync(string key, System.Nullable<System.Guid> feedId = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Downloads package file
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='key'>
        /// </param>
        /// <param name='feedId'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<UiPath.Orchestrator.Web.ClientV3.FileResponse> DownloadPackageAsync(string key, System.Nullable<System.Guid> feedId = default, string api_version = default, string select = default, string expand = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Upload multiple packages to Orchestrator
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='feedId'>
        /// Identifier for the feed to upload to
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='select'>
        /// </param>
        /// <param name='expand'>
        /// </param>
        /// <param name='filter'>
        /// </param>
        /// <param name='orderby'>
        /// </param>
        /// <param name='count'>
        /// </param>
        /// <param name='file1'>
        /// </param>
        /// <param name='file2'>
        /// </param>
        /// <param name='file3'>
        /// </param>
        /// <param name='file4'>
        /// </param>
        /// <param name='file5'>
        /// </param>
        /// <param name='file6'>
        /// </param>
        /// <param name='file7'>
        /// </param>
        /// <param name='file8'>
        /// </param>
        /// <param name='file9'>
        /// </param>
        /// <param name='file'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ODataValueOfIEnumerableOfBulkItemDtoOfString>> UploadPackageAsync(System.Nullable<System.Guid> feedId = default, string api_version = default, string select = default, string expand = default, string filter = default, string orderby = default, System.Nullable<bool> count = default, FileParameter file1 = default, FileParameter file2 = default, FileParameter file3 = default, FileParameter file4 = default, FileParameter file5 = default, FileParameter file6 = default, FileParameter file7 = default, FileParameter file8 = default, FileParameter file9 = default, FileParameter file = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
