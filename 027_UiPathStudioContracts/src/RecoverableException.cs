using System;
using System.Runtime.Serialization;
using UiPath.Studio.Contracts.Interfaces.Errors;

namespace UiPath.Studio.Contracts;

/// <inheritdoc cref="RecoverableException"/>
[Serializable]
public sealed class RecoverableException : Exception
{

    /// <summary>
    /// Creates a new instance for <see cref="RecoverableException"/> class.
    /// Recoverable exceptions are displayed in popups instead of being logged as errors in the logs.
    /// </summary>
    /// <param name="message"><inheritdoc cref="ExceptionExtensions.GetDisplayMessage" select="returns/text()"/></param>
    /// <param name="exception">The exception that is the cause of the current exception</param>
    /// <param name="title"><inheritdoc cref="ExceptionExtensions.SetTitle" path="param[@name='title']"/></param>
    public RecoverableException(string message = null, string title = null, Exception exception = null) : base(message ?? string.Empty, exception)
    {
        this.SetShouldDisplayMessage(true);
        this.SetTitle(title);
    }

    private RecoverableException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // NOTE: Existing recoverable exceptions are stored and serialized in the logs. Old exceptions will have to be handled too, so keep it available
        this.SetShouldDisplayMessage(true);

        this.RestoreDataFromInfo(info);
    }

    /// <inheritdoc />
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        this.AddDataToInfo(info);
        base.GetObjectData(info, context);
    }
}
