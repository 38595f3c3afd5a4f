// Stand-in for the IDE maker's named-pipe IPC library (UiPath.Ipc): one connection between a
// client and a server. Both ends send requests and answer them: the client calls the server's
// endpoints and the server calls the client's callbacks, over the same stream. Each frame is a
// 4-byte length followed by the UTF-8 JSON of a Frame.
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UiPath.Ipc;

internal sealed class Frame
{
    public const string Request = nameof(Request), Response = nameof(Response), Cancel = nameof(Cancel);

    public string Kind { get; set; }
    public long Id { get; set; }
    public string Endpoint { get; set; }
    public string Method { get; set; }
    public JArray Parameters { get; set; }
    public double? TimeoutInSeconds { get; set; }
    public JToken Data { get; set; }
    public Error Error { get; set; }
}

internal sealed class Peer : IDisposable
{
    internal static readonly JsonSerializer Serializer = JsonSerializer.CreateDefault();
    private static readonly JsonSerializerSettings FrameSettings = new() { NullValueHandling = NullValueHandling.Ignore };

    private readonly Stream _stream;
    private readonly ContractCollection _endpoints;
    private readonly IServiceProvider _provider;
    private readonly TaskScheduler _scheduler;
    private readonly ILogger _logger;
    private readonly int _maxMessageSize;
    private readonly SemaphoreSlim _writeLock = new(1, 1);
    private readonly ConcurrentDictionary<long, TaskCompletionSource<JToken>> _pending = new();
    private readonly ConcurrentDictionary<long, CancellationTokenSource> _incoming = new();
    private readonly ConcurrentDictionary<Type, object> _callbacks = new();
    private readonly CancellationTokenSource _closed = new();
    private long _lastId;

    public Peer(Stream stream, ContractCollection endpoints, IServiceProvider provider, TaskScheduler scheduler, TimeSpan? requestTimeout, ILogger logger, int maxMessageSize)
    {
        _stream = stream;
        _endpoints = endpoints ?? new();
        _provider = provider;
        _scheduler = scheduler ?? TaskScheduler.Default;
        RequestTimeout = requestTimeout;
        _logger = logger;
        _maxMessageSize = maxMessageSize;
        Client = new PeerClient(this);
    }

    /// <summary>The other end, handed to services as Message.Client.</summary>
    public IClient Client { get; }

    /// <summary>Default timeout of the requests this end sends and answers.</summary>
    public TimeSpan? RequestTimeout { get; }

    public Task Completion { get; private set; }

    public bool IsConnected => !_closed.IsCancellationRequested;

    public void Start() => Completion = ReadLoop();

    private async Task ReadLoop()
    {
        try
        {
            var header = new byte[4];
            while (true)
            {
                await _stream.ReadExactlyAsync(header, _closed.Token);
                var length = BitConverter.ToInt32(header);
                if (length < 0 || length > _maxMessageSize)
                {
                    throw new InvalidDataException($"A message of {length} bytes is over the limit of {_maxMessageSize}.");
                }
                var body = new byte[length];
                await _stream.ReadExactlyAsync(body, _closed.Token);
                var frame = JsonConvert.DeserializeObject<Frame>(Encoding.UTF8.GetString(body), FrameSettings);
                switch (frame.Kind)
                {
                    case Frame.Request:
                        _ = HandleRequest(frame);
                        break;
                    case Frame.Cancel when _incoming.TryGetValue(frame.Id, out var cts):
                        try { cts.Cancel(); } catch (ObjectDisposedException) { }
                        break;
                    case Frame.Response when _pending.TryRemove(frame.Id, out var call):
                        if (frame.Error != null)
                            call.TrySetException(new RemoteException(frame.Error));
                        else
                            call.TrySetResult(frame.Data);
                        break;
                }
            }
        }
        catch (Exception ex) when (ex is EndOfStreamException or IOException or OperationCanceledException or ObjectDisposedException or InvalidDataException or JsonException)
        {
            _logger?.LogDebug("Connection closed: {Reason}", ex.Message);
        }
        finally
        {
            Dispose();
        }
    }

    private async Task Send(Frame frame)
    {
        var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(frame, FrameSettings));
        var buffer = new byte[4 + body.Length];
        BitConverter.TryWriteBytes(buffer, body.Length);
        body.CopyTo(buffer, 4);
        await _writeLock.WaitAsync();
        try
        {
            await _stream.WriteAsync(buffer);
            await _stream.FlushAsync();
        }
        finally
        {
            _writeLock.Release();
        }
    }

    /// <summary>
    /// Sends a call of <paramref name="method"/> and waits for its answer. CancellationToken
    /// arguments stay here and cancel the remote call; a Message argument's RequestTimeout
    /// overrides <paramref name="timeout"/>.
    /// </summary>
    public async Task<JToken> CallAsync(string endpoint, MethodInfo method, object[] args, TimeSpan? timeout)
    {
        var ct = CancellationToken.None;
        var values = new JArray();
        var parameters = method.GetParameters();
        for (var i = 0; i < parameters.Length; i++)
        {
            if (parameters[i].ParameterType == typeof(CancellationToken))
            {
                ct = (CancellationToken)args[i];
                continue;
            }
            if (args[i] is Message { RequestTimeout: { } messageTimeout })
            {
                timeout = messageTimeout;
            }
            // Each argument becomes a JSON token here, so a Stream argument is serialized like any
            // other object, while the real library sends a Stream argument to the service as a
            // stream of raw bytes.
            values.Add(args[i] == null ? JValue.CreateNull() : JToken.FromObject(args[i], Serializer));
        }

        var id = Interlocked.Increment(ref _lastId);
        var answer = new TaskCompletionSource<JToken>(TaskCreationOptions.RunContinuationsAsynchronously);
        _pending[id] = answer;
        try
        {
            if (!IsConnected)
            {
                throw new ObjectDisposedException(nameof(Peer));
            }
            await Send(new Frame { Kind = Frame.Request, Id = id, Endpoint = endpoint, Method = method.Name, Parameters = values, TimeoutInSeconds = timeout?.TotalSeconds });
        }
        catch (Exception ex) when (ex is IOException or ObjectDisposedException)
        {
            _pending.TryRemove(id, out _);
            Dispose();
            throw new IOException("The IPC connection is closed.", ex);
        }

        using var timeoutCts = timeout is { } limit && limit != Timeout.InfiniteTimeSpan ? new CancellationTokenSource(limit) : new CancellationTokenSource();
        using var linked = CancellationTokenSource.CreateLinkedTokenSource(ct, timeoutCts.Token);
        try
        {
            return await answer.Task.WaitAsync(linked.Token);
        }
        catch (OperationCanceledException) when (linked.IsCancellationRequested)
        {
            _pending.TryRemove(id, out _);
            if (IsConnected)
            {
                _ = Send(new Frame { Kind = Frame.Cancel, Id = id }).ContinueWith(t => _ = t.Exception, TaskContinuationOptions.OnlyOnFaulted);
            }
            ct.ThrowIfCancellationRequested();
            throw new TimeoutException($"{endpoint}.{method.Name} timed out after {timeout}.");
        }
    }

    private async Task HandleRequest(Frame request)
    {
        var timeout = request.TimeoutInSeconds is { } seconds ? TimeSpan.FromSeconds(seconds) : RequestTimeout;
        using var cts = timeout is { } limit && limit != Timeout.InfiniteTimeSpan ? new CancellationTokenSource(limit) : new CancellationTokenSource();
        _incoming[request.Id] = cts;
        var response = new Frame { Kind = Frame.Response, Id = request.Id };
        try
        {
            response.Data = await Task.Factory.StartNew(() => Invoke(request, cts.Token), CancellationToken.None, TaskCreationOptions.DenyChildAttach, _scheduler).Unwrap();
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "{Endpoint}.{Method} failed.", request.Endpoint, request.Method);
            response.Error = Error.FromException(ex is TargetInvocationException { InnerException: { } inner } ? inner : ex);
        }
        finally
        {
            _incoming.TryRemove(request.Id, out _);
        }
        try
        {
            if (IsConnected)
            {
                await Send(response);
            }
        }
        catch (Exception ex) when (ex is IOException or ObjectDisposedException)
        {
            Dispose();
        }
    }

    private async Task<JToken> Invoke(Frame request, CancellationToken ct)
    {
        if (!_endpoints.TryFind(request.Endpoint, _provider, out var contract, out var service))
        {
            throw new InvalidOperationException($"No service for {request.Endpoint} is registered here.");
        }
        var count = request.Parameters?.Count ?? 0;
        var method = contract.GetMethods().Concat(contract.GetInterfaces().SelectMany(i => i.GetMethods()))
            .FirstOrDefault(m => m.Name == request.Method && m.GetParameters().Count(p => p.ParameterType != typeof(CancellationToken)) == count)
            ?? throw new MissingMethodException(request.Endpoint, request.Method);

        var parameters = method.GetParameters();
        var args = new object[parameters.Length];
        var next = 0;
        for (var i = 0; i < parameters.Length; i++)
        {
            var type = parameters[i].ParameterType;
            if (type == typeof(CancellationToken))
            {
                args[i] = ct;
                continue;
            }
            var token = request.Parameters[next++];
            var value = token.Type == JTokenType.Null ? null : token.ToObject(type, Serializer);
            if (value == null && typeof(Message).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                value = Activator.CreateInstance(type);
            }
            if (value is Message message)
            {
                message.Client = Client;
            }
            args[i] = value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
        }

        var result = method.Invoke(service, args);
        if (result is Task task)
        {
            await task;
            result = method.ReturnType.IsGenericType ? method.ReturnType.GetProperty(nameof(Task<object>.Result)).GetValue(task) : null;
        }
        return result == null ? JValue.CreateNull() : JToken.FromObject(result, Serializer);
    }

    public void Dispose()
    {
        if (_closed.IsCancellationRequested)
        {
            return;
        }
        _closed.Cancel();
        _stream.Dispose();
        foreach (var id in _pending.Keys)
        {
            if (_pending.TryRemove(id, out var call))
            {
                call.TrySetException(new IOException("The IPC connection was closed."));
            }
        }
        foreach (var cts in _incoming.Values)
        {
            try { cts.Cancel(); } catch (ObjectDisposedException) { }
        }
    }

    private sealed class PeerClient(Peer peer) : IClient
    {
        public TCallback GetCallback<TCallback>() where TCallback : class =>
            (TCallback)peer._callbacks.GetOrAdd(typeof(TCallback), type => IpcProxy.Create(type, new PeerCaller(peer)));
    }

    private sealed class PeerCaller(Peer peer) : Caller
    {
        public override Task<JToken> Call(Type contract, MethodInfo method, object[] args) =>
            peer.CallAsync(contract.FullName, method, args, peer.RequestTimeout);
    }
}

/// <summary>Carries a proxy's calls to the other end.</summary>
internal abstract class Caller
{
    public abstract Task<JToken> Call(Type contract, MethodInfo method, object[] args);

    public virtual void Dispose() { }
}
