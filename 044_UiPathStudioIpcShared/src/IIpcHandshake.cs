using System.Threading.Tasks;

namespace UiPath.Studio.Ipc.Shared;

/// <summary>
/// What a client sends when it first connects to a service.
/// </summary>
public sealed class HandshakeArgs
{
}

/// <summary>
/// A service that a client greets once connected, before its first call.
/// </summary>
public interface IIpcHandshake
{
    Task Handshake(HandshakeArgs args);
}
