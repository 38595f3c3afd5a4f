/*
 * Keeps one CancellationTokenSource per request id, so work started through Invoke can be
 * cancelled by calling Cancel with the same id. All access to the map happens under a lock on the
 * map itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Shared;

namespace UiPath.Ipc;
public sealed class CancellationHelper<TId>
{
    private readonly Dictionary<TId, CancellationTokenSource> _ctsMap = new();

    private CancellationTokenSource Get(TId requestId)
    {
        lock (_ctsMap)
        {
            return _ctsMap.GetOrCreate(requestId);
        }
    }
    public void Cancel(TId requestId)
    {
        lock (_ctsMap)
        {
            // Monitor locks are reentrant, so calling Get while this lock is already held does not
            // deadlock.
            Get(requestId).Cancel();
        }
    }
    public async Task<TResult> Invoke<TResult>(TId requestId, Func<CancellationToken, Task<TResult>> func)
    {
        var cts = Get(requestId);
        try
        {
            return await func(cts.Token);
        }
        finally
        {
            // Runs whether func returns or throws. The id's entry is removed and its source
            // disposed, so a later request with the same id starts fresh.
            lock (_ctsMap)
            {
                _ctsMap.Remove(requestId);
                cts.Dispose();
            }
        }
    }
}
