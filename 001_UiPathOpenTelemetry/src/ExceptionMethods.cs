/*
 * Formats an exception with an optional label and its HResult, traces it as an error, and returns
 * the text.
 */
using System;

namespace UiPath.OpenTelemetry;

internal static class ExceptionMethods
{
    public static string Trace(this Exception exception, string? label = null)
    {
        // A null, empty or whitespace label adds no prefix.
        var prefix = string.IsNullOrWhiteSpace(label) ? string.Empty : $"{label}: ";
        var message = $"{prefix}{exception}, HResult {exception.HResult}";
        System.Diagnostics.Trace.TraceError(message);
        return message;
    }
}
