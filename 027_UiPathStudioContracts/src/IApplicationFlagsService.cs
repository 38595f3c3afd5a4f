/*
 * Reads boolean flags either synchronously from a cache or asynchronously with cancellation. Both
 * return a nullable bool, and OnAvailableValuesChanged signals when the available values change.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IApplicationFlagsService
    {
        event EventHandler OnAvailableValuesChanged;

        bool? GetCachedFlag(BooleanFlag flag);

        Task<bool?> GetFlagAsync(BooleanFlag flag, CancellationToken ct = default);
    }
}
