// Stand-in for the Postman API: see Server.cs. Usage: PostmanServer <port>; it runs until its
// standard input closes.
namespace PostmanServer;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !int.TryParse(args[0], out var port))
        {
            Console.Error.WriteLine("usage: PostmanServer <port>");
            return 2;
        }

        using var server = new Server(port);
        server.Start();
        Console.WriteLine($"listening on {server.BaseAddress}");
        while (Console.In.ReadLine() != null) { }
        return 0;
    }
}
