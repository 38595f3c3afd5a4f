using System;
using System.Threading;

namespace UiPath.Shared
{
    public static class ExceptionMethods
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

        /// <summary>
        /// As Trace, written as a warning: for a failure the caller goes on past.
        /// </summary>
        public static string TraceAsWarning(this Exception exception, string label = null)
        {
            var prefix = string.IsNullOrWhiteSpace(label) ? string.Empty : label + ": ";
            var message = $"{prefix}{exception}, HResult {exception.HResult}";
            System.Diagnostics.Trace.TraceWarning(message);
            return message;
        }

        /// <summary>
        /// As Trace, followed by the stack of the caller: for an exception that was made but never
        /// thrown, which carries no stack trace of its own.
        /// </summary>
        public static string TraceWithEnvStackTrace(this Exception exception, string label = null)
        {
            var message = $"{exception.Trace(label)}{Environment.NewLine}{Environment.StackTrace}";
            System.Diagnostics.Trace.TraceError(Environment.StackTrace);
            return message;
        }

        /// <summary>
        /// The exception's stack trace, or null where reading it fails.
        /// </summary>
        public static string SafeStackTrace(this Exception exception)
        {
            try
            {
                return exception?.StackTrace;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs the action, and again after <paramref name="delayInMs"/> each time it throws, at most
        /// <paramref name="retryCount"/> times in all. The last failure is thrown when
        /// <paramref name="throwOnFailure"/> is set; each failure is traced when
        /// <paramref name="traceExceptions"/> is set.
        /// </summary>
        public static void ExecuteWithRetry(Action action, int retryCount, int delayInMs, bool throwOnFailure = false, bool traceExceptions = true)
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception exception)
                {
                    if (traceExceptions)
                        exception.Trace($"Attempt {attempt} of {retryCount}");
                    if (attempt >= retryCount)
                    {
                        if (throwOnFailure)
                            throw;
                        return;
                    }
                }
                Thread.Sleep(delayInMs);
            }
        }
    }
}
