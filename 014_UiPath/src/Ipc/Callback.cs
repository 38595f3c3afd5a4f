/*
 * Serializes calls to a client's callback proxy for the newer IPC library, the same way as the
 * older Callback<T>. It obtains the proxy from message.Client instead of from the message itself.
 */
using Nito.AsyncEx;
using Nito.AsyncEx.Synchronous;
using System;
using System.Threading.Tasks;
using UiPath.Ipc;
using UiPath.Shared;
using UiPath.Shared.Threading;

namespace UiPath.Ipc;

public sealed class Callback<T>
    where T : class
{
    public IClient Client { get; }
    private readonly T _callback;

    public Callback(Message message)
    {
        Client = message.Client;
        _callback = message.Client.GetCallback<T>();
    }

    private readonly AsyncLock _serializer = new();

    public void Invoke(Func<T, Task> call) => InvokeAsync(call).TraceError();

    public async Task InvokeAsync(Func<T, Task> call)
    {
        using var _ = await _serializer.LockAsync();

        await call(_callback);
    }

    public async Task FlushAsync()
    {
        using var _ = await _serializer.LockAsync();
    }
}
