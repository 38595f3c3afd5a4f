using Microsoft.Rest;

namespace UiPath.Orchestrator.Web.ClientV3
{
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.0.2.0 (NJsonSchema v11.0.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IRemoteControlClient
    {
        /// <summary>Start RDP session with orchestration request (session parameters for Cloud Robots will be taken from tenant configuration)</summary>
        /// <param name="request">LiveStreamingStart request</param>
        /// <exception cref="ApiException">Thrown when request failed</exception>
        System.Threading.Tasks.Task<HttpOperationResponse<LiveStreamingStartResultDto>> StartAsync(LiveStreamingStartRequestDto request, string api_version = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
