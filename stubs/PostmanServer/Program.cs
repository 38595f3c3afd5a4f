// Stand-in for the Postman API: see Server.cs. Usage: PostmanServer <port> [<data file>] (sample.json
// beside this file: the workspaces by API key); it runs until its standard input closes.
namespace PostmanServer;

public static class Program
{
    public static int Main(string[] args) => StandIns.ListenerLoop.Run<Dictionary<string, Workspace[]>>(args, "PostmanServer", (port, keys) =>
    {
        var server = new Server(port);
        foreach (var (apiKey, workspaces) in keys)
        {
            foreach (var workspace in workspaces)
                server.Add(apiKey, workspace);
        }
        server.Start();
        return (server, $"listening on {server.BaseAddress}");
    });
}
