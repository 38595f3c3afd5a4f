// Stand-in for the cloud services: see Server.cs. Usage: CloudServicesServer <port>; it runs until
// its standard input closes.
namespace CloudServicesServer;

public static class Program
{
    public static int Main(string[] args) => StandIns.ListenerLoop.Run(args, "CloudServicesServer", port =>
    {
        var server = new Server(port);
        server.Start();
        return (server, $"listening on {server.BaseAddress}");
    });
}
