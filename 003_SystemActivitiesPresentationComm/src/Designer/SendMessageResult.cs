namespace System.Activities.Presentation.Common.Designer;

/// <summary>
/// Represents the outcome of a message-sending operation, including the status code reported by the target.
/// </summary>
/// <param name="code">The status code indicating the result of an attempt to send a message.</param>
public sealed class SendMessageResult(SendMessageStatusCode code)
{
    public SendMessageStatusCode StatusCode { get; } = code;
}
