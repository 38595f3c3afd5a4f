/*
 * Throws InvalidOperationException only in builds that define DEBUG. Elsewhere the compiler
 * removes calls to Throw.
 */
using System;
using System.Diagnostics;

namespace UiPath.Studio.App.Exceptions;

public static class DebugUtils
{
    [Conditional("DEBUG")]
    public static void Throw(string message)
    {
        throw new InvalidOperationException(message);
    }
}
