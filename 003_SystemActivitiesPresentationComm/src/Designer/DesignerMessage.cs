namespace System.Activities.Presentation.Common.Designer;

/// <summary>
/// Represents a message exchanged between designer components, including a unique message identifier, an optional
/// payload, and an optional receiver identifier.
/// </summary>
/// <remarks>Use this class to encapsulate communication between designer components, enabling message routing and
/// data transfer within the designer environment. The MessageId property should be set to a unique value to distinguish
/// messages, while the Payload property can carry arbitrary data relevant to the message. The ReceiverId property is
/// optional and can be used to specify a target recipient for the message.</remarks>
public sealed class DesignerMessage
{
    public string? MessageId { get; set; }

    public object? Payload { get; set; }

    public string? ReceiverId { get; set; }
}
