// Stand-in for the IDE maker's named-pipe IPC library (UiPath.Ipc): the message base class, the
// remote error, the endpoint collection and the transport bases that clients and servers share.
using System.Collections;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace UiPath.Ipc;

/// <summary>Base of the parameters sent to a service; the server fills in the calling client.</summary>
public class Message
{
    /// <summary>The client that sent this message (set on the receiving side).</summary>
    [JsonIgnore]
    public IClient Client { get; set; }

    /// <summary>Overrides the client's request timeout for the call carrying this message.</summary>
    [JsonIgnore]
    public TimeSpan? RequestTimeout { get; set; }
}

/// <summary>A message that carries one value to the service.</summary>
public class Message<TPayload> : Message
{
    public Message(TPayload payload) => Payload = payload;

    public TPayload Payload { get; }
}

/// <summary>The remote peer of a connection, as seen by a service.</summary>
public interface IClient
{
    /// <summary>A proxy that calls the callback contract the client registered.</summary>
    TCallback GetCallback<TCallback>() where TCallback : class;
}

/// <summary>An exception thrown by the remote side, as it travels over the pipe.</summary>
public sealed record Error(string Message, string StackTrace, string Type, Error InnerError)
{
    public static Error FromException(Exception exception) => exception == null ? null :
        new(exception.Message, exception.StackTrace, exception.GetType().FullName, FromException(exception.InnerException));

    public override string ToString() => $"{Type}: {Message}{(InnerError == null ? "" : " ---> " + InnerError)}";
}

public sealed class RemoteException : Exception
{
    private readonly Error _error;

    public RemoteException(Error error) : base(error.Message, error.InnerError == null ? null : new RemoteException(error.InnerError))
    {
        _error = error;
    }

    public override string StackTrace => _error.StackTrace;

    public override string ToString() => _error.ToString();
}

/// <summary>Information handed to IpcClient.BeforeOutgoingCall.</summary>
public sealed class CallInfo
{
    internal CallInfo(bool newConnection) => NewConnection = newConnection;

    /// <summary>True for the first call over a connection that was just made.</summary>
    public bool NewConnection { get; }
}

/// <summary>Contracts a server serves (or a client answers as callbacks), each with its instance.</summary>
public sealed class ContractCollection : IEnumerable<KeyValuePair<Type, object>>
{
    private readonly Dictionary<Type, object> _contracts = new();

    /// <summary>A null instance is resolved from the service provider on each call.</summary>
    public void Add(Type contractType, object serviceInstance = null) => _contracts[contractType] = serviceInstance;

    internal bool TryFind(string contractName, IServiceProvider provider, out Type contract, out object service)
    {
        foreach (var (type, instance) in _contracts)
        {
            if (type.FullName == contractName || type.GetInterfaces().Any(i => i.FullName == contractName))
            {
                contract = type;
                service = instance ?? provider?.GetService(type);
                return service != null;
            }
        }
        (contract, service) = (null, null);
        return false;
    }

    public IEnumerator<KeyValuePair<Type, object>> GetEnumerator() => _contracts.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

/// <summary>How a server listens for connections.</summary>
public abstract class ServerTransport
{
    internal abstract Task<Stream> AcceptAsync(CancellationToken ct);

    internal virtual int MaxMessageSize => int.MaxValue;
}

/// <summary>How a client connects to a server.</summary>
public abstract class ClientTransport
{
    internal abstract Task<Stream> ConnectAsync(TimeSpan timeout, CancellationToken ct);
}

public static class IpcServiceCollectionExtensions
{
    /// <summary>Registers what IPC clients and servers resolve from the container: logging.</summary>
    public static IServiceCollection AddIpc(this IServiceCollection services) => services.AddLogging();
}
