using System.Threading.Tasks;

namespace UiPath.Studio.Contracts.Utils
{
    /// <summary>
    /// Interface for TaskCompletionSource utilities
    /// </summary>
    public interface ITaskCompletionSourceUtils
    {
        /// <summary>
        /// Example: <code>var val = await tcs.WaitWithTimeout();</code>
        /// </summary>
        /// <typeparam name="T">TaskCompletionSource return type</typeparam>
        /// <param name="tcs">TaskCompletionSource reference</param>
        /// <param name="timeoutMs">Timeout in milliseconds</param>
        /// <param name="operation">Caller method name for context</param>
        /// <param name="throwOnTimeout">Whether to throw TimeoutException on timeout, or return default. Note: The TCS task will not be cancelled either way.</param>
        /// <exception cref="System.TimeoutException"></exception>
        Task<T> WaitWithTimeout<T>(TaskCompletionSource<T> tcs, int timeoutMs = 10000, string operation = "", bool throwOnTimeout = false);
    }
}
