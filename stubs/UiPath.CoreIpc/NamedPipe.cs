// Stand-in for the IDE maker's named-pipe IPC library, older API generation
// (UiPath.CoreIpc.NamedPipe): pipe settings and the named-pipe client builders.
using System.IO.Pipes;
using UiPath.Ipc;
using UiPath.Ipc.Transport.NamedPipe;

namespace UiPath.CoreIpc.NamedPipe;

public sealed class NamedPipeSettings
{
    public NamedPipeSettings(string pipeName) => Name = pipeName;

    public string Name { get; }

    public Action<PipeSecurity> AccessControl { get; set; }

    public byte MaxReceivedMessageSizeInMegabytes { get; set; } = 2;

    public TimeSpan RequestTimeout { get; set; } = Timeout.InfiniteTimeSpan;
}

public class NamedPipeClientBuilder<TInterface> : ServiceClientBuilder<NamedPipeClientBuilder<TInterface>, TInterface>
    where TInterface : class
{
    public NamedPipeClientBuilder(string pipeName) => _client.Transport = new NamedPipeClientTransport { PipeName = pipeName };
}

/// <summary>A client whose server may call back <typeparamref name="TCallbackInterface"/>, resolved from the service provider.</summary>
public class NamedPipeClientBuilder<TInterface, TCallbackInterface> : ServiceClientBuilder<NamedPipeClientBuilder<TInterface, TCallbackInterface>, TInterface>
    where TInterface : class
    where TCallbackInterface : class
{
    public NamedPipeClientBuilder(string pipeName, IServiceProvider serviceProvider) : base(serviceProvider)
    {
        _client.Transport = new NamedPipeClientTransport { PipeName = pipeName };
        _client.Callbacks = new ContractCollection();
        _client.Callbacks.Add(typeof(TCallbackInterface));
    }
}

public static class NamedPipeServiceHostBuilderExtensions
{
    public static ServiceHostBuilder UseNamedPipes(this ServiceHostBuilder builder, NamedPipeSettings settings)
    {
        builder.Transport = new NamedPipeServerTransport
        {
            PipeName = settings.Name,
            AccessControl = settings.AccessControl,
            MaxReceivedMessageSizeInMegabytes = settings.MaxReceivedMessageSizeInMegabytes,
        };
        builder.RequestTimeout = settings.RequestTimeout;
        return builder;
    }
}
