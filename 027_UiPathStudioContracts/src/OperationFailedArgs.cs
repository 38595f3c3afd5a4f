using System;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Represents the arguments sent with a failed operation notification.
/// </summary>
public sealed class OperationFailedArgs<T> : EventArgs
{
    /// <summary>
    /// The data about the exception, client visible.
    /// </summary>
    public T Data { get; set; }

    /// <summary>
    /// Information about the exception that occured.
    /// </summary>
    public Exception Exception { get; set; }
}
