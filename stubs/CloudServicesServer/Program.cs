// Stand-in for the cloud services: see Server.cs. Usage: CloudServicesServer <port>; it runs until
// its standard input closes.
namespace CloudServicesServer;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !int.TryParse(args[0], out var port))
        {
            Console.Error.WriteLine("usage: CloudServicesServer <port>");
            return 2;
        }

        using var server = new Server(port);
        server.Start();
        Console.WriteLine($"listening on {server.BaseAddress}");
        while (Console.In.ReadLine() != null) { }
        return 0;
    }
}
