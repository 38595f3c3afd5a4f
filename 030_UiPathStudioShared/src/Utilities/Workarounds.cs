/*
 * Runs an action again and again until it completes without a NullReferenceException, waiting
 * between attempts.
 */
using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Shared.Utilities
{
    public static class Workarounds
    {
        public static async Task ExecuteWithNullReferenceExceptionRetry(
            Action action,
            bool continueOnCapturedContext = true,
            int retryCount = 5,
            int retryAttemptDelayMs = 1000)
        {
            // With the defaults there are at most five attempts, one second apart. Other
            // exceptions propagate at once. If every attempt fails, the method still completes
            // normally after the last delay.
            for (int i = 0; i < retryCount; i++)
            {
                try
                {
                    action.Invoke();
                    break;
                }
                catch (NullReferenceException)
                {
                    // Passing false for continueOnCapturedContext lets the next attempt run
                    // without returning to the caller's synchronization context.
                    await Task.Delay(retryAttemptDelayMs).ConfigureAwait(continueOnCapturedContext);
                }
            }
        }
    }
}
