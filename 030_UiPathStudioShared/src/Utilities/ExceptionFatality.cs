using System;
using System.Threading;

namespace UiPath.Studio.Shared.Utilities
{
    public static class ExceptionFatality
    {
        /// <summary>
        /// True for the exceptions after which the process should not go on retrying or swallowing.
        /// </summary>
        public static bool IsFatal(this Exception exception) =>
            exception is OutOfMemoryException or StackOverflowException or AccessViolationException or ThreadAbortException;
    }
}
