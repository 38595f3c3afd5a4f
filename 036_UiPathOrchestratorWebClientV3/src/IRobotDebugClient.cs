using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IRobotDebugClient
    {
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<RobotDebugSessionDto>> BeginSessionAsync(StartProcessDto startProcess, string api_version = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Stops the StartProcess Job with the given key or all jobs launched using the same user as the current session, as long as they are for RemoteDebuggingRequested robots.</summary>
        /// <param name="sessionId">Debug session id.</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse> EndSessionAsync(string sessionId = null, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
