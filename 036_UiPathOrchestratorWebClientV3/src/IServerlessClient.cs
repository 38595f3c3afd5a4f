namespace UiPath.Orchestrator.Web.ClientV3
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IServerlessClient
    {
        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ServerlessJobDto>> StartJobAsync(ServerlessStartJobDto startJob, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ServerlessVpnCidrStatusResponseDto>> GetAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ServerlessVpnStatusResponseDto>> EnableVpnAsync(ServerlessVpnSettingsDto settings, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ServerlessVpnStatusResponseDto>> DisableVpnAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<ServerlessJobInfoResponseDto>> GetJobInfoAsync(System.Guid jobKey, int? resumeVersion = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> MachineSyncAsync(System.Guid machineKey, ServerlessSyncDto sync, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="Microsoft.Rest.HttpOperationException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse> GetAllFoldersWithServerlessMachinesAsync(string api_version = null, System.Threading.CancellationToken cancellationToken = default);

    }
}
