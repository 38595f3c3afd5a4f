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
    /// Media operations
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IMediaClient
    {
        /// <summary>
        /// Download media file
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='key'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<UiPath.Orchestrator.Web.ClientV3.FileResponse> DownloadFileAsync(System.Nullable<System.Guid> key = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Upload media file
        /// </summary>
        /// <returns>
        /// Success
        /// </returns>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='file'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<MediaFileDto>> UploadFileAsync(string api_version = default, FileParameter file = default, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>
        /// Delete media file
        /// </summary>
        /// <param name='key'>
        /// </param>
        /// <param name='api_version'>
        /// Version of the API to call.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> DeleteFileAsync(System.Nullable<System.Guid> key = default, string api_version = default, System.Threading.CancellationToken cancellationToken = default);
    }
}
