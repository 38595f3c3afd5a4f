// Stand-in for the IDE maker's named-pipe IPC library, older API generation (UiPath.CoreIpc):
// messages, client builders and the service host. The calls travel through the UiPath.Ipc
// stand-in's client and server.
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using UiPath.Ipc;
using UiPath.Ipc.Transport.NamedPipe;

namespace UiPath.CoreIpc;

/// <summary>Base of the parameters sent to a service; the server fills in the calling client.</summary>
public class Message : UiPath.Ipc.Message
{
    private static readonly ConditionalWeakTable<UiPath.Ipc.IClient, ClientAdapter> Adapters = new();

    [JsonIgnore]
    public new IClient Client => base.Client == null ? null : Adapters.GetValue(base.Client, client => new ClientAdapter(client));

    /// <summary>A proxy for the callback contract of the client that sent this message.</summary>
    public TCallback GetCallback<TCallback>() where TCallback : class => Client.GetCallback<TCallback>();

    private sealed class ClientAdapter(UiPath.Ipc.IClient client) : IClient
    {
        public TCallback GetCallback<TCallback>() where TCallback : class => client.GetCallback<TCallback>();
    }
}

/// <summary>The remote peer of a connection, as seen by a service.</summary>
public interface IClient
{
    TCallback GetCallback<TCallback>() where TCallback : class;
}

/// <summary>The proxies' log category.</summary>
public abstract class IpcProxy : UiPath.Ipc.IpcProxy
{
}

/// <summary>A client's connection, as handed to a connection factory.</summary>
public sealed class Connection
{
    private Connection()
    {
    }
}

public abstract class ServiceClientBuilder<TDerived, TInterface>
    where TDerived : ServiceClientBuilder<TDerived, TInterface>
    where TInterface : class
{
    private protected readonly IpcClient _client = new();

    protected ServiceClientBuilder(IServiceProvider serviceProvider = null) => _client.ServiceProvider = serviceProvider;

    public TDerived RequestTimeout(TimeSpan timeout)
    {
        _client.RequestTimeout = timeout;
        return (TDerived)this;
    }

    public TDerived Logger(ILogger logger)
    {
        _client.Logger = logger;
        return (TDerived)this;
    }

    /// <summary>
    /// Runs before each new connection; it is given no current connection, and a null result keeps
    /// the named-pipe connection the client makes itself.
    /// </summary>
    public TDerived ConnectionFactory(Func<Connection, CancellationToken, Task<Connection>> factory)
    {
        _client.BeforeConnect = ct => factory(null, ct);
        return (TDerived)this;
    }

    public TInterface Build() => _client.GetProxy<TInterface>();
}

public sealed class ServiceHostBuilder
{
    private readonly ContractCollection _endpoints = new();

    private readonly IServiceProvider _serviceProvider;

    public ServiceHostBuilder(IServiceProvider serviceProvider) => _serviceProvider = serviceProvider;

    internal ServerTransport Transport { get; set; }

    internal TimeSpan? RequestTimeout { get; set; }

    /// <summary>Serves <typeparamref name="TContract"/>; without an instance it is resolved from the service provider.</summary>
    public ServiceHostBuilder AddEndpoint<TContract>(TContract serviceInstance = null) where TContract : class
    {
        _endpoints.Add(typeof(TContract), serviceInstance);
        return this;
    }

    public ServiceHost Build() => new(new IpcServer
    {
        ServiceProvider = _serviceProvider,
        Transport = Transport ?? throw new InvalidOperationException("No transport: call UseNamedPipes."),
        Endpoints = _endpoints,
        RequestTimeout = RequestTimeout,
    });
}

public sealed class ServiceHost : IDisposable
{
    private readonly IpcServer _server;
    private readonly TaskCompletionSource _stopped = new(TaskCreationOptions.RunContinuationsAsynchronously);

    internal ServiceHost(IpcServer server) => _server = server;

    /// <summary>Serves until disposed; the endpoints run on <paramref name="taskScheduler"/> when one is given.</summary>
    public Task RunAsync(TaskScheduler taskScheduler = null)
    {
        _server.Scheduler = taskScheduler;
        _server.Start();
        return _stopped.Task;
    }

    public void Dispose()
    {
        _server.DisposeAsync().AsTask().GetAwaiter().GetResult();
        _stopped.TrySetResult();
    }
}

public static class IpcServiceCollectionExtensions
{
    /// <summary>Registers what IPC clients and hosts resolve from the container: logging.</summary>
    public static IServiceCollection AddIpc(this IServiceCollection services) => UiPath.Ipc.IpcServiceCollectionExtensions.AddIpc(services);
}
