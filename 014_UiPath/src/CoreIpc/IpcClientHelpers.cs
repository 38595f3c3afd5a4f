/*
 * Callback<T> wraps the callback proxy of a request's client and runs calls on it one at a time.
 * CancellationHelper keeps one CancellationTokenSource per request id, so Cancel can reach a
 * running Invoke. ServiceHostParameters pairs pipe settings with a host configurator.
 */
using Nito.AsyncEx;
using Nito.AsyncEx.Synchronous;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.CoreIpc.NamedPipe;
using UiPath.Shared;
using UiPath.Shared.Threading;

namespace UiPath.CoreIpc;

public sealed class Callback<T>
    where T : class
{
    public IClient Client { get; }
    private readonly T _callback;

    public Callback(Message message)
    {
        Client = message.Client;
        _callback = message.GetCallback<T>();
    }

    private readonly AsyncLock _serializer = new();

    public void Invoke(Func<T, Task> call) => InvokeAsync(call).TraceError();

    public async Task InvokeAsync(Func<T, Task> call)
    {
        // The lock is held until the task from call completes, so a second call starts only after
        // the first finishes.
        using var _ = await _serializer.LockAsync();

        await call(_callback);
    }

    public async Task FlushAsync()
    {
        // Acquires and immediately releases the lock, so this returns only after the call holding
        // it has finished.
        using var _ = await _serializer.LockAsync();
    }
}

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

    /// <summary>
    /// Cancel issued before Invoke leaves a cancelled source under that id, so the later Invoke
    /// hands func an already-cancelled token.
    /// </summary>
    public void Cancel(TId requestId)
    {
        lock (_ctsMap)
        {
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
            // The entry is removed after every Invoke, whether it succeeds or fails, so the same
            // id can be reused later with a fresh source.
            lock (_ctsMap)
            {
                _ctsMap.Remove(requestId);
                cts.Dispose();
            }
        }
    }
}

internal sealed class ServiceHostParameters
{
    public NamedPipeSettings PipeSettings { get; }
    public Action<ServiceHostBuilder> Configurator { get; }

    public ServiceHostParameters(NamedPipeSettings pipeSettings, Action<ServiceHostBuilder> configurator)
    {
        PipeSettings = pipeSettings;
        Configurator = configurator;
    }
}
