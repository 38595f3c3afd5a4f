// Stand-in for the Integration Service: see Server.cs. Usage: ConnectionsServer <port> [<data file>]
// (sample.json beside this file); it runs until its standard input closes.
namespace ConnectionsServer;

/// <summary>The data file: the bearer tokens the service takes, the connectors (names by key) and the connections.</summary>
public sealed class Data
{
    public string[] AcceptedTokens { get; init; } = [];

    public Dictionary<string, string> Connectors { get; init; } = new();

    public ConnectionData[] Connections { get; init; } = [];
}

/// <summary>A connection of the data file, of the connector with that key.</summary>
public sealed record ConnectionData(string Connector, string Name, string State = "Enabled", bool IsDefault = false);

public static class Program
{
    public static int Main(string[] args) => StandIns.ListenerLoop.Run<Data>(args, "ConnectionsServer", (port, data) =>
    {
        var server = new Server(port);
        foreach (var token in data.AcceptedTokens)
            server.AcceptedTokens[token] = true;
        foreach (var (key, name) in data.Connectors)
            server.AddConnector(key, name);
        foreach (var connection in data.Connections)
            server.AddConnection(connection.Connector, connection.Name, connection.State, connection.IsDefault);
        server.Start();
        return (server, $"listening on {server.BaseAddress} (connections {server.ConnectionsUrl}, elements {server.ElementsUrl})");
    });
}
