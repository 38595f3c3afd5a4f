// Stand-in for the Postman API: see Server.cs. Usage: PostmanServer <port>; it runs until its
// standard input closes.
namespace PostmanServer;

public static class Program
{
    public static int Main(string[] args) => StandIns.ListenerLoop.Run(args, "PostmanServer", port =>
    {
        var server = new Server(port);
        server.Start();
        return (server, $"listening on {server.BaseAddress}");
    });
}
