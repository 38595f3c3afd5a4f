using System.Net;
using UiPath.Service.Api;

namespace UiPath.Platform.NetCore.JobAttachments.Contracts;

/// <summary>A failed or unreadable orchestration server answer, with its status code and body.</summary>
public class OrchestratorHttpException : Exception
{
    public OrchestratorHttpException() { }

    public OrchestratorHttpException(string message) : base(message) { }

    public OrchestratorHttpException(string message, Exception innerException) : base(message, innerException) { }

    public HttpStatusCode StatusCode { get; init; }

    public string ResponseBody { get; set; }

    /// <summary>The server's own error code in a failed answer (for example 1004, an entitlement refused).</summary>
    public ServerErrorCode ServerErrorCode { get; init; }
}
