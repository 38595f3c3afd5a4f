using System;

namespace UiPath.Shared
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Writes the exception to trace output and returns the same text, for example
        /// "Save: &lt;exception text&gt;, HResult -2147024809".
        /// </summary>
        public static string Trace(this Exception exception, string label = null)
        {
            var prefix = string.IsNullOrWhiteSpace(label) ? string.Empty : label + ": ";
            var message = $"{prefix}{exception}, HResult {exception.HResult}";
            System.Diagnostics.Trace.TraceError(message);
            return message;
        }
    }
}
