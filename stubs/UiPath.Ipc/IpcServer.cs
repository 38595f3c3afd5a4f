// Stand-in for the IDE maker's named-pipe IPC library (UiPath.Ipc): the server, which accepts
// connections on its transport and dispatches each call to the registered endpoint instance.
using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace UiPath.Ipc;

public sealed class IpcServer : IAsyncDisposable
{
    private readonly CancellationTokenSource _stop = new();
    private readonly ConcurrentDictionary<Peer, byte> _peers = new();
    private Task _accepting;

    /// <summary>Resolves endpoints registered without an instance, and the logger.</summary>
    public IServiceProvider ServiceProvider { get; set; }

    /// <summary>Where the endpoints' methods run.</summary>
    public TaskScheduler Scheduler { get; set; }

    public ServerTransport Transport { get; set; }

    public ContractCollection Endpoints { get; set; }

    public TimeSpan? RequestTimeout { get; set; }

    public void Start() => _accepting ??= Task.Run(AcceptLoop);

    private async Task AcceptLoop()
    {
        var logger = ServiceProvider?.GetService<ILogger<IpcServer>>();
        while (!_stop.IsCancellationRequested)
        {
            Stream stream;
            try
            {
                stream = await Transport.AcceptAsync(_stop.Token);
            }
            catch (OperationCanceledException) when (_stop.IsCancellationRequested)
            {
                break;
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                logger?.LogError(ex, "Accepting a connection on {Transport} failed.", Transport);
                await Task.Delay(TimeSpan.FromMilliseconds(200));
                continue;
            }
            var peer = new Peer(stream, Endpoints, ServiceProvider, Scheduler, RequestTimeout, logger, Transport.MaxMessageSize);
            _peers[peer] = 0;
            peer.Start();
            _ = peer.Completion.ContinueWith(_ => _peers.TryRemove(peer, out var _));
        }
    }

    public async ValueTask DisposeAsync()
    {
        _stop.Cancel();
        if (_accepting != null)
        {
            await _accepting;
        }
        foreach (var peer in _peers.Keys)
        {
            peer.Dispose();
        }
    }
}
