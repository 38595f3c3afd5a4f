// Stand-in for the IDE maker's named-pipe IPC library (UiPath.Ipc): the client, which connects on
// the first call (and again after the connection drops) and hands out contract proxies.
using System.Reflection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;

namespace UiPath.Ipc;

public sealed class IpcClient
{
    private readonly SemaphoreSlim _connectLock = new(1, 1);
    private Peer _peer;

    public TimeSpan? RequestTimeout { get; set; }

    /// <summary>Resolves callback services registered without an instance.</summary>
    public IServiceProvider ServiceProvider { get; set; }

    public ILogger Logger { get; set; }

    /// <summary>The callback contracts the server may call back over this client's connection.</summary>
    public ContractCollection Callbacks { get; set; }

    /// <summary>Runs before each new connection is made.</summary>
    public Func<CancellationToken, Task> BeforeConnect { get; set; }

    /// <summary>Runs before each call, after the connection is made.</summary>
    public Func<CallInfo, CancellationToken, Task> BeforeOutgoingCall { get; set; }

    /// <summary>Where callbacks run.</summary>
    public TaskScheduler Scheduler { get; set; }

    public ClientTransport Transport { get; set; }

    public TContract GetProxy<TContract>() where TContract : class =>
        (TContract)IpcProxy.Create(typeof(TContract), new ClientCaller(this));

    private async Task<(Peer Peer, bool IsNew)> Connect(CancellationToken ct)
    {
        await _connectLock.WaitAsync(ct);
        try
        {
            if (_peer is { IsConnected: true })
            {
                return (_peer, false);
            }
            if (BeforeConnect != null)
            {
                await BeforeConnect(ct);
            }
            var stream = await Transport.ConnectAsync(RequestTimeout ?? Timeout.InfiniteTimeSpan, ct);
            _peer = new Peer(stream, Callbacks, ServiceProvider, Scheduler, RequestTimeout, Logger, int.MaxValue);
            _peer.Start();
            Logger?.LogInformation("Connected to {Transport}.", Transport);
            return (_peer, true);
        }
        finally
        {
            _connectLock.Release();
        }
    }

    private sealed class ClientCaller(IpcClient client) : Caller
    {
        public override async Task<JToken> Call(Type contract, MethodInfo method, object[] args)
        {
            var ct = args.OfType<CancellationToken>().FirstOrDefault();
            var (peer, isNew) = await client.Connect(ct);
            if (client.BeforeOutgoingCall != null)
            {
                await client.BeforeOutgoingCall(new CallInfo(isNew), ct);
            }
            return await peer.CallAsync(contract.FullName, method, args, client.RequestTimeout);
        }

        public override void Dispose() => client._peer?.Dispose();
    }
}

/// <summary>The object behind every contract proxy: each call is sent over the pipe.</summary>
public class IpcProxy : DispatchProxy, IDisposable
{
    private static readonly MethodInfo ConvertMethod = typeof(IpcProxy).GetMethod(nameof(Convert), BindingFlags.NonPublic | BindingFlags.Static);
    private Type _contract;
    private Caller _caller;

    internal static object Create(Type contract, Caller caller)
    {
        var proxy = (IpcProxy)DispatchProxy.Create(contract, typeof(IpcProxy));
        proxy._contract = contract;
        proxy._caller = caller;
        return proxy;
    }

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
        if (targetMethod.DeclaringType == typeof(IDisposable))
        {
            Dispose();
            return null;
        }
        var call = _caller.Call(_contract, targetMethod, args ?? Array.Empty<object>());
        var returnType = targetMethod.ReturnType;
        if (returnType == typeof(Task))
        {
            return call;
        }
        if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
        {
            return ConvertMethod.MakeGenericMethod(returnType.GetGenericArguments()[0]).Invoke(null, new object[] { call });
        }
        throw new NotSupportedException($"{_contract.Name}.{targetMethod.Name} must return Task or Task<T> to be called over IPC.");
    }

    private static async Task<T> Convert<T>(Task<JToken> call)
    {
        var token = await call;
        return token == null || token.Type == JTokenType.Null ? default : token.ToObject<T>(Peer.Serializer);
    }

    public void Dispose() => _caller?.Dispose();
}
