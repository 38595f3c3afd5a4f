// Stand-in for the Integration Service: see Server.cs. Usage: ConnectionsServer <port>; it runs
// until its standard input closes.
namespace ConnectionsServer;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !int.TryParse(args[0], out var port))
        {
            Console.Error.WriteLine("usage: ConnectionsServer <port>");
            return 2;
        }

        using var server = new Server(port);
        server.Start();
        Console.WriteLine($"listening on {server.BaseAddress} (connections {server.ConnectionsUrl}, elements {server.ElementsUrl})");
        while (Console.In.ReadLine() != null) { }
        return 0;
    }
}
