// Stand-in for the Integration Service: see Server.cs. Usage: ConnectionsServer <port>; it runs
// until its standard input closes.
namespace ConnectionsServer;

public static class Program
{
    public static int Main(string[] args) => StandIns.ListenerLoop.Run(args, "ConnectionsServer", port =>
    {
        var server = new Server(port);
        server.Start();
        return (server, $"listening on {server.BaseAddress} (connections {server.ConnectionsUrl}, elements {server.ElementsUrl})");
    });
}
