using System;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Represents an exception that has a consequence on the application that required immediate
/// notification within the shell.
/// </summary>
public sealed class CriticalException : Exception
{
    public CriticalException(string message = null, Exception exception = null)
        : base(message, exception)
    {
    }
}
