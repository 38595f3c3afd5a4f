/*
 * Stands in for another exception by keeping only its message and its ToString text captured once,
 * and carries that text through binary serialization so later formatting never calls the original.
 */
using System;
using System.Runtime.Serialization;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Exception placeholder used to avoid calling ToString on the exception, thus preventing a SAP-like crash at serialization
/// </summary>
[Serializable]
public sealed class ExceptionPlaceholder : Exception
{
    private string _toString;

    public ExceptionPlaceholder(Exception originalException)
        : base(originalException?.Message)
    {
        // The base constructor runs first with a null message; the null check here then throws.
        _toString = originalException?.ToString()
            ?? throw new ArgumentNullException(nameof(originalException));
    }

    private ExceptionPlaceholder(SerializationInfo info, StreamingContext context) :
        base(info, context)
    {
        _toString = info.GetString(nameof(_toString));
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info?.AddValue(nameof(_toString), _toString);
        base.GetObjectData(info, context);
    }

    public override string ToString()
    {
        // Falls back to base formatting only when no text was captured or restored.
        return _toString ?? base.ToString();
    }
}
