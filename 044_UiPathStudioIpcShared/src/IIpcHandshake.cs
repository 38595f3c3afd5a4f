using System.Threading.Tasks;
using UiPath.Ipc;

namespace UiPath.Studio.Ipc.Shared;

/// <summary>
/// What a client sends when it first connects to a service.
/// </summary>
public sealed class HandshakeArgs
{
}

/// <summary>
/// A service that a client greets once connected, before its first call; the message carries the
/// client, whose callback the service answers on.
/// </summary>
public interface IIpcHandshake
{
    Task Handshake(Message<HandshakeArgs> message);
}
