/*
 * Builds older-style named-pipe client proxies and hosts named-pipe services inside the generic
 * host. Both client overloads take the pipe name and request timeout from NamedPipeSettings, then
 * let the caller adjust the builder before Build. The callback overload also needs a service
 * provider and falls back to a fresh one with IPC and trace logging. AddNamedPipe registers that
 * same logging plus a hosted ServiceHostRunner, which builds the server when resolved and starts
 * it when the host starts.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using UiPath.CoreIpc.NamedPipe;
using UiPath.Shared.Threading;

namespace UiPath.CoreIpc;

public static class IpcHelpers
{
    public static TContract CreateProxy<TContract>(NamedPipeSettings pipe, Action<NamedPipeClientBuilder<TContract>> configurator = null)
        where TContract : class
    {
        var clientBuilder = new NamedPipeClientBuilder<TContract>(pipe.Name)
            .RequestTimeout(pipe.RequestTimeout);

        configurator?.Invoke(clientBuilder);

        return clientBuilder.Build();
    }

    public static TContract CreateProxy<TContract, TCallback>(NamedPipeSettings pipe, Action<NamedPipeClientBuilder<TContract, TCallback>> configurator = null, IServiceProvider provider = null)
        where TContract : class
        where TCallback : class
    {
        // Without a provider, each call builds a new container, so proxies created this way share
        // no services.
        provider ??= BasicIpcServiceProvider();
        var clientBuilder = new NamedPipeClientBuilder<TContract, TCallback>(pipe.Name, provider)
            .Logger(provider.GetService<ILogger<IpcProxy>>())
            .RequestTimeout(pipe.RequestTimeout);
        configurator?.Invoke(clientBuilder);

        return clientBuilder.Build();
    }

    public static NamedPipeClientBuilder<T> OnConnecting<T>(this NamedPipeClientBuilder<T> builder, Action onConnecting)
        where T : class =>
        OnConnectingImpl<NamedPipeClientBuilder<T>, T>(builder, onConnecting);

    public static NamedPipeClientBuilder<T1, T2> OnConnecting<T1, T2>(this NamedPipeClientBuilder<T1, T2> builder, Action onConnecting)
        where T1 : class
        where T2 : class =>
        OnConnectingImpl<NamedPipeClientBuilder<T1, T2>, T1>(builder, onConnecting);

    /// <summary>
    /// Installs a connection factory that runs onConnecting and supplies no connection of its own.
    /// The callback thus acts as a hook whenever the client asks the factory for a connection.
    /// </summary>
    private static TDerived OnConnectingImpl<TDerived, TInterface>(this TDerived builder, Action onConnecting)
        where TDerived : ServiceClientBuilder<TDerived, TInterface>
        where TInterface : class =>
        builder.ConnectionFactory(
            (Connection _, CancellationToken __) =>
            {
                onConnecting();
                return Task.FromResult<Connection>(null); // Keep the same old connection
            });

    public static IServiceProvider BasicIpcServiceProvider() =>
        new ServiceCollection()
            .AddIpcWithLogging()
            .BuildServiceProvider();

    public static IServiceCollection AddIpcWithLogging(this IServiceCollection services) =>
        services
            .AddIpc()
            .ForwardLoggingToTrace()
            .FilterIpcLogs();

    public static IServiceCollection AddNamedPipe(
        this IServiceCollection services,
        NamedPipeSettings pipeSettings,
        Action<ServiceHostBuilder> configurator)
    {
        services.AddIpcWithLogging();
        // Registered as a factory, so the runner and its ServiceHost are built when the host first
        // resolves its hosted services. Each call adds another hosted service.
        services.Add(ServiceDescriptor.Singleton<IHostedService>(provider =>
        {
            return new ServiceHostRunner(pipeSettings, configurator, provider);
        }));

        return services;
    }

    private sealed class ServiceHostRunner : IHostedService, IDisposable
    {
        private readonly TaskScheduler _scheduler;
        private readonly ServiceHost _host;

        public ServiceHostRunner(NamedPipeSettings pipeSettings, Action<ServiceHostBuilder> configurator, IServiceProvider provider)
        {
            // GetService returns null when no TaskScheduler is registered, and that null is passed
            // to RunAsync as is.
            _scheduler = provider.GetService<TaskScheduler>();

            var hostBuilder = new ServiceHostBuilder(provider).UseNamedPipes(pipeSettings);
            configurator(hostBuilder);
            _host = hostBuilder.Build();
        }

        public async Task StartAsync(CancellationToken cancellationToken)
        {
            // RunAsync is not awaited, so StartAsync completes at once while the host keeps
            // running. Faults from the run are handed to TraceError.
            _host.RunAsync(_scheduler).TraceError();
        }

        /// <summary>
        /// Stopping does nothing here; the host is released only by Dispose, when the container
        /// disposes this singleton.
        /// </summary>
        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        public void Dispose() => _host.Dispose();
    }
}
