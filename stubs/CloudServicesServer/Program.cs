// Stand-in for the cloud services: see Server.cs. Usage: CloudServicesServer <port> [<data file>]
// (sample.json beside this file); it runs until its standard input closes.
using System.Text.Json;

namespace CloudServicesServer;

/// <summary>The data file: the users by their bearer token (each of an organization and tenant) and the feature flags.</summary>
public sealed class Data
{
    public Dictionary<string, User> Users { get; init; } = new();

    public Dictionary<string, JsonElement> FeatureFlags { get; init; } = new();
}

public static class Program
{
    public static int Main(string[] args) => StandIns.ListenerLoop.Run<Data>(args, "CloudServicesServer", (port, data) =>
    {
        var server = new Server(port);
        var tenants = data.Users.Select(user => server.AddUser(user.Key, user.Value)).Distinct().ToList();
        foreach (var (key, value) in data.FeatureFlags)
        {
            server.FeatureFlags[key] = value.ValueKind switch
            {
                JsonValueKind.True or JsonValueKind.False => value.GetBoolean(),
                JsonValueKind.Number => value.TryGetInt32(out var number) ? (object)number : value.GetDouble(),
                _ => value.GetString()
            };
        }
        server.Start();
        return (server, $"listening on {server.BaseAddress} (tenants {string.Join(", ", tenants)})");
    });
}
