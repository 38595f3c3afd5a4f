// Stands in for the orchestration server: its REST API as the generated clients of part 036 call
// it (folders, autopilot job data, NuGet feeds, job attachments), on 127.0.0.1 only. It keeps what it receives in memory and
// answers from that. Usage: OrchestratorServer <port>; it runs until its standard input closes
// or it is stopped.
namespace OrchestratorServer;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || !int.TryParse(args[0], out var port))
        {
            Console.Error.WriteLine("usage: OrchestratorServer <port>");
            return 2;
        }

        using var server = new Server(port);
        server.Start();
        Console.WriteLine($"listening on {server.BaseAddress}");
        using var stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
        Task.Run(() => { while (Console.In.ReadLine() != null) { } stop.Set(); });
        stop.Wait();
        return 0;
    }
}
