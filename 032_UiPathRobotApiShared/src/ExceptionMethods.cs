/*
 * Writes an exception, with an optional label and its HResult, to the trace as an error and
 * returns that same text.
 */
using System;

namespace UiPath.Robot.Api.Shared
{
    internal static class ExceptionMethods
    {
        public static string Trace(this Exception exception, string label = default)
        {
            // A null or whitespace-only label adds no prefix.
            var prefix = string.IsNullOrWhiteSpace(label) ? string.Empty : label + ": ";
            var message = string.Format("{0}{1}, HResult {2}", prefix, exception, exception.HResult);
            System.Diagnostics.Trace.TraceError(message);
            return message;
        }
    }
}
