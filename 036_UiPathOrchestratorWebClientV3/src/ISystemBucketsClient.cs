namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;
    using Microsoft.Rest;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface ISystemBucketsClient
    {
        /// <summary>
        /// Get the full name (including prefix) of custom collections
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<string>>> GetCustomCollectionsAsync(System.Nullable<int> top = null, System.Nullable<int> skip = null, string collectionGlob = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get all files saved in a specific collection
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<BlobFileDto>>> GetFilesInCollectionAsync(string collection, string directory = null, System.Nullable<bool> recursive = null, System.Nullable<int> top = null, System.Nullable<int> skip = null, string fileNameGlob = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// WARNING: DEPRECATED. As a preventive measure, the container is still created. Remove all files from a specific collection
        /// </summary>
        /// <returns>The collection has been cleaned up successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> CleanupCollectionAsync(string collection, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get a read SAS URL for a file in a specific collection.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<BlobFileAccessDto>> GetFileInCollectionReadUriAsync(string collection, string fileName = null, System.Nullable<int> expiryInMinutes = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get a write SAS URL for a file in a specific collection.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<BlobFileAccessDto>> GetFileInCollectionWriteUriAsync(string collection, string fileName = null, System.Nullable<int> expiryInMinutes = null, string contentType = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Delete a specific file in a specific collection
        /// </summary>
        /// <returns>The file has been deleted successfully. </returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteFileInCollectionAsync(string collection, string fileName = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get the full name (including prefix) of job collections for a specific job
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<string>>> GetJobCollectionsAsync(System.Guid jobKey, System.Nullable<int> top = null, System.Nullable<int> skip = null, string fileNameGlob = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get all files saved in a specific job collection
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<System.Collections.Generic.IReadOnlyList<BlobFileDto>>> GetFilesInJobCollectionAsync(System.Guid jobKey, string collection, string directory = null, System.Nullable<bool> recursive = null, System.Nullable<int> top = null, System.Nullable<int> skip = null, string fileNameGlob = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// WARNING: DEPRECATED. As a preventive measure, the container is still created. Remove all files from a specific job collection
        /// </summary>
        /// <returns>The job collection has been cleaned up successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> CleanupJobCollectionAsync(System.Guid jobKey, string collection, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get a read SAS URL for a file in a specific job collection.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<BlobFileAccessDto>> GetFileInJobCollectionReadUriAsync(System.Guid jobKey, string collection, string fileName = null, System.Nullable<int> expiryInMinutes = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get a write SAS URL for a file in a specific job collection.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<BlobFileAccessDto>> GetFileInJobCollectionWriteUriAsync(System.Guid jobKey, string collection, string fileName = null, System.Nullable<int> expiryInMinutes = null, string contentType = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Get write SAS URL for a job collection, where you can create multiple files without having to explicitly set a file name.
        /// </summary>
        /// <returns>Request has been executed successfully.</returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<BlobFileAccessDto>> GetJobCollectionWriteUriAsync(System.Guid jobKey, string collection, System.Nullable<int> expiryInMinutes = null, string contentType = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Delete a specific file in a specific job collection
        /// </summary>
        /// <returns>The file has been deleted successfully. </returns>
        /// <exception cref="UiPath.Orchestrator.Web.ClientV3.Client.ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> DeleteFileInJobCollectionAsync(System.Guid jobKey, string collection, string fileName = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);        }
}
