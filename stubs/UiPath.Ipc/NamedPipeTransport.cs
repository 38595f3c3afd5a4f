// Stand-in for the IDE maker's named-pipe IPC library (UiPath.Ipc): the named-pipe transports.
// On Linux System.IO.Pipes carries a named pipe over a Unix domain socket.
using System.IO.Pipes;
using System.Security.Principal;

namespace UiPath.Ipc.Transport.NamedPipe;

public sealed class NamedPipeServerTransport : ServerTransport
{
    public string PipeName { get; set; }

    /// <summary>Edits the pipe's access rules (applied where the system has them: Windows).</summary>
    public Action<PipeSecurity> AccessControl { get; set; }

    public byte MaxReceivedMessageSizeInMegabytes { get; set; } = 2;

    internal override int MaxMessageSize => MaxReceivedMessageSizeInMegabytes * 1024 * 1024;

    internal override async Task<Stream> AcceptAsync(CancellationToken ct)
    {
        NamedPipeServerStream pipe;
        if (OperatingSystem.IsWindows() && AccessControl != null)
        {
            var security = new PipeSecurity();
            AccessControl(security);
            pipe = NamedPipeServerStreamAcl.Create(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 0, 0, security);
        }
        else
        {
            pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        }
        try
        {
            await pipe.WaitForConnectionAsync(ct);
            return pipe;
        }
        catch
        {
            pipe.Dispose();
            throw;
        }
    }

    public override string ToString() => $"ServerPipe={PipeName}";
}

public sealed class NamedPipeClientTransport : ClientTransport
{
    public string PipeName { get; set; }

    /// <summary>Lets the server impersonate the caller (Windows only).</summary>
    public bool AllowImpersonation { get; set; }

    internal override async Task<Stream> ConnectAsync(TimeSpan timeout, CancellationToken ct)
    {
        var level = AllowImpersonation && OperatingSystem.IsWindows() ? TokenImpersonationLevel.Impersonation : TokenImpersonationLevel.Identification;
        // This stub always connects to a pipe on the local machine ("."), while the real
        // NamedPipeClientTransport also takes a server name.
        var pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous, level);
        try
        {
            await pipe.ConnectAsync(timeout == Timeout.InfiniteTimeSpan ? Timeout.Infinite : (int)Math.Min(int.MaxValue, timeout.TotalMilliseconds), ct);
            return pipe;
        }
        catch
        {
            pipe.Dispose();
            throw;
        }
    }

    public override string ToString() => $"ClientPipe={PipeName}";
}
