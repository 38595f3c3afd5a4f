/*
 * Newer-style helpers that build IpcClient proxies over named pipes and host an IpcServer as a
 * hosted service. Both CreateProxyModern overloads end in one that fills an IpcClient with
 * timeout, provider, callbacks, hooks and scheduler, then returns a contract proxy.
 * AddNamedPipeModern registers trace logging and a ServiceHostRunner. The runner starts the server
 * when the host starts and disposes it exactly once, whether through StopAsync or DisposeAsync.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using UiPath;
using UiPath.Ipc;
using UiPath.Ipc.Transport.NamedPipe;
using UiPath.Service.Api;
using UiPath.Shared;

// ReSharper disable once CheckNamespace
namespace UiPath.Ipc;

public static class IpcHelpersModern
{
    public static TContract CreateProxyModern<TContract>(
        this TransportAndTimeout transportAndTimeout,
        ContractCollection callbacks = null,
        IServiceProvider provider = null,
        Action beforeConnect = null,
        Func<CallInfo, CancellationToken, Task> beforeOutgoingCall = null,
        bool allowImpersonation = false,
        TaskScheduler scheduler = null)
        where TContract : class =>
        CreateProxyModern<TContract>(
            transportAndTimeout.Transport.PipeName,
            transportAndTimeout.Timeout,
            callbacks,
            provider,
            beforeConnect,
            beforeOutgoingCall,
            allowImpersonation,
            scheduler);

    public static TContract CreateProxyModern<TContract>(
        string pipeName,
        TimeSpan? requestTimeout = null,
        ContractCollection callbacks = null,
        IServiceProvider provider = null,
        Action beforeConnect = null,
        Func<CallInfo, CancellationToken, Task> beforeOutgoingCall = null,
        bool allowImpersonation = false,
        TaskScheduler scheduler = null)
        where TContract : class
    {
        // A logger is set only when a provider is given; otherwise Logger stays null. The
        // synchronous beforeConnect is wrapped as an async delegate that ignores its argument and
        // completes at once.
        var client = new IpcClient
        {
            RequestTimeout = requestTimeout,
            ServiceProvider = provider,
            Logger = provider?.GetService<ILogger<IpcProxy>>(),
            Callbacks = callbacks,
            BeforeConnect = beforeConnect == null ? null : _ => { beforeConnect(); return Task.CompletedTask; },
            BeforeOutgoingCall = beforeOutgoingCall,
            Scheduler = scheduler,
            Transport = new NamedPipeClientTransport
            {
                PipeName = pipeName,
                AllowImpersonation = allowImpersonation,
            },
        };

        return client.GetProxy<TContract>();
    }

    public static IpcClient WithRequestTimeoutModern(this IpcClient ipcClient, TimeSpan requestTimeout)
    {
        // Mutates and returns the same client, so the call can be chained.
        ipcClient.RequestTimeout = requestTimeout;
        return ipcClient;
    }

    public static IServiceProvider BasicIpcServiceProviderModern() =>
        new ServiceCollection()
        .AddIpcWithLoggingModern()
        .BuildServiceProvider();

    /// <summary>
    /// Forwards all logs to System.Diagnostics trace logs (expects the caller/parent exes to have listeners attached).
    /// </summary>
    public static IServiceCollection AddIpcWithLoggingModern(this IServiceCollection services) =>
        services
            .ForwardLoggingToTrace()
            .FilterIpcLogs();

    public static IServiceCollection AddNamedPipeModern(
        this IServiceCollection services,
        TransportAndTimeout transportAndTimeout,
        ContractCollection contracts)
    {
        // Only trace forwarding and the IPC log filter are added here; unlike AddNamedPipe, AddIpc
        // is not called.
        services.AddIpcWithLoggingModern();
        // Each call adds another hosted service, and the runner and server are created when the
        // host resolves its hosted services.
        services.Add(ServiceDescriptor.Singleton<IHostedService>(provider => new ServiceHostRunner(transportAndTimeout, contracts, provider)));

        return services;
    }

    public sealed class ServiceHostRunner : IHostedService, IAsyncDisposable
    {
        private readonly IpcServer _ipcServer;
        private readonly Lazy<Task> _dispose;

        public ServiceHostRunner(TransportAndTimeout transportAndTimeout, ContractCollection endpoints, IServiceProvider provider)
        {
            // The cast throws InvalidCastException when the transport is not a ServerTransport.
            // The scheduler is null when none is registered.
            _ipcServer = new IpcServer
            {
                ServiceProvider = provider,
                Scheduler = provider.GetService<TaskScheduler>(),
                Transport = (ServerTransport)transportAndTimeout.Transport,
                Endpoints = endpoints,
                RequestTimeout = transportAndTimeout.Timeout
            };

            // Lazy with default thread safety runs DisposeCore at most once, so StopAsync and
            // DisposeAsync, in any order or together, await the same disposal task.
            _dispose = new Lazy<Task>(DisposeCore);
        }

        public async Task StartAsync(CancellationToken cancellationToken)
        {
            Trace.TraceInformation($"Starting IpcServer. Transport: {_ipcServer.Transport}");
            // Start is called without awaiting anything, so startup completes as soon as it
            // returns.
            _ipcServer.Start();
        }

        public async Task StopAsync(CancellationToken cancellationToken) => await _dispose.Value;

        public async ValueTask DisposeAsync() => await _dispose.Value;

        private async Task DisposeCore()
        {
            // Exceptions from disposal are traced and swallowed, so stopping never fails here. The
            // success line is written only when disposal completes.
            try
            {
                await _ipcServer.DisposeAsync();
                Trace.WriteLine($"IpcServer disposed successfully. Transport: {_ipcServer.Transport}");
            }
            catch (Exception ex)
            {
                ex.Trace($"{nameof(ServiceHostRunner)}.{nameof(DisposeCore)} suppressed an exception thrown by {nameof(IpcServer)}.{nameof(IpcServer.DisposeAsync)}. Transport: {_ipcServer.Transport}");
            }
        }
    }
}
