using System.Net;

namespace UiPath.ConnectionClient.Contracts;

/// <summary>A failed Integration Service call: its status code and the server's error code.</summary>
public class ConnectionHttpException : Exception
{
    public ConnectionHttpException(HttpStatusCode statusCode, string message, string errorCode)
        : base(message)
    {
        StatusCode = statusCode;
        ErrorCode = errorCode;
    }

    public HttpStatusCode StatusCode { get; }

    public string ErrorCode { get; }
}
