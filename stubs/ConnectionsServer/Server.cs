// Stand-in for the Integration Service as the connection client of part 004 calls it, on
// 127.0.0.1 only: the connections API under /connections_ (status, connectors, connections, their
// pings and tokens, sign-in sessions) and the elements API under /elements_ (connector activities,
// instance metadata, debug events). Connectors and connections are added through AddConnector and
// AddConnection; tokens are issued per request. Every call needs a bearer token that
// AcceptedTokens holds, else it answers 401; unknown ids answer 404 with an error code.
using System.Collections.Concurrent;
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace ConnectionsServer;

public sealed class Server : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly List<(string Method, Regex Path, Func<Match, HttpListenerRequest, JsonNode, (int, JsonNode)> Handle)> _routes = new();
    private readonly ConcurrentDictionary<string, JsonObject> _connectors = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Connectors and connections live only in this process's memory and are gone when it stops,
    /// whereas the real Integration Service keeps them across restarts.
    /// </summary>
    private readonly ConcurrentDictionary<string, JsonObject> _connections = new();
    private int _issued;

    public Server(int port)
    {
        BaseAddress = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(BaseAddress);

        Map("GET", "connections_/api/v1/Status", (m, r, b) => (200, new JsonObject { ["status"] = "ok" }));
        Map("GET", "connections_/api/v1/Connectors", (m, r, b) => (200, new JsonArray(_connectors.Values.Select(c => c.DeepClone()).ToArray())));
        Map("GET", "connections_/api/v1/Connectors/(?<key>[^/]+)/metadata", (m, r, b) => WithConnector(m, c => (200, new JsonObject { ["key"] = c["Key"]!.DeepClone() })));
        Map("GET", "connections_/api/v1/Connectors/(?<key>[^/]+)/connections", (m, r, b) => WithConnector(m, c => (200, List(m.Groups["key"].Value))));
        Map("GET", "connections_/api/v1/Connectors/(?<key>[^/]+)/connection", (m, r, b) => WithConnector(m, c =>
            _connections.Values.FirstOrDefault(x => Key(x) == (string)c["Key"] && (bool?)x["IsDefault"] == true) is { } d
                ? (200, d.DeepClone())
                : Error(404, "DefaultConnectionNotFound", $"no default connection for {c["Key"]}")));
        Map("GET", "connections_/api/v1/connections", (m, r, b) => (200, List(null)));
        Map("GET", "connections_/api/v1/Connections/(?<id>[^/]+)/ping", (m, r, b) => WithConnection(m, c => (200, new JsonObject { ["Status"] = c["State"]!.DeepClone() })));
        Map("GET", "connections_/api/v1/Connections/(?<id>[^/]+)/token", (m, r, b) => WithConnection(m, c => (200, Token(c, r.QueryString["tokenType"] == "direct"))));
        Map("GET", "connections_/api/v1/Connections/(?<id>[^/]+)", (m, r, b) => WithConnection(m, c => (200, c.DeepClone())));
        // Every known connector answers an empty activity list here, whereas the real elements API
        // lists the activities that connector offers.
        Map("GET", "elements_/v3/element/elements/(?<key>[^/]+)/activities", (m, r, b) => WithConnector(m, c => (200, new JsonArray())));
        Map("GET", "elements_/elements/api-v2/instances/(?<instance>[^/]+)", (m, r, b) =>
            _connections.Values.FirstOrDefault(x => (string)x["ElementInstanceId"] == m.Groups["instance"].Value) is { } c
                ? (200, new JsonObject { ["id"] = c["ElementInstanceId"]!.DeepClone() })
                : Error(404, "InstanceNotFound", "no such element instance"));
    }

    public string BaseAddress { get; }

    public string ConnectionsUrl => BaseAddress + "connections_";

    public string ElementsUrl => BaseAddress + "elements_";

    /// <summary>The bearer tokens the service takes; any other token is answered with 401.</summary>
    public ConcurrentDictionary<string, bool> AcceptedTokens { get; } = new();

    public void AddConnector(string key, string name) => _connectors[key] = new JsonObject { ["Key"] = key, ["Name"] = name };

    /// <summary>Adds a connection of a known connector; its id and element instance id are made here.</summary>
    public string AddConnection(string connectorKey, string name, string state = "Enabled", bool isDefault = false)
    {
        var id = Guid.NewGuid().ToString();
        _connections[id] = new JsonObject
        {
            ["Id"] = id,
            ["Name"] = name,
            ["State"] = state,
            ["IsDefault"] = isDefault,
            ["ElementInstanceId"] = (_connections.Count + 1000).ToString(),
            ["Connector"] = _connectors[connectorKey].DeepClone(),
        };
        return id;
    }

    public void SetState(string connectionId, string state) => _connections[connectionId]["State"] = state;

    public void Start() => StandIns.ListenerLoop.Start(_listener, Serve);

    public void Dispose() => _listener.Close();

    private void Map(string method, string pattern, Func<Match, HttpListenerRequest, JsonNode, (int, JsonNode)> handle) =>
        _routes.Add((method, new Regex("^" + pattern + "$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase), handle));

    private static string Key(JsonObject connection) => (string)connection["Connector"]["Key"];

    private JsonArray List(string connectorKey) =>
        new(_connections.Values.Where(c => connectorKey == null || string.Equals(Key(c), connectorKey, StringComparison.OrdinalIgnoreCase)).Select(c => c.DeepClone()).ToArray());

    private JsonObject Token(JsonObject connection, bool direct)
    {
        var token = new JsonObject { ["AccessToken"] = $"{connection["Id"]}.{Interlocked.Increment(ref _issued)}", ["ExpiresIn"] = 3600 };
        if (!direct)
        {
            token["ApiBaseUri"] = ElementsUrl + "/v3/element";
            token["ElementInstanceId"] = int.Parse((string)connection["ElementInstanceId"]);
        }
        return token;
    }

    private (int, JsonNode) WithConnector(Match match, Func<JsonObject, (int, JsonNode)> handle) =>
        _connectors.TryGetValue(match.Groups["key"].Value, out var connector) ? handle(connector) : Error(404, "ConnectorNotFound", $"no connector {match.Groups["key"].Value}");

    private (int, JsonNode) WithConnection(Match match, Func<JsonObject, (int, JsonNode)> handle) =>
        _connections.TryGetValue(match.Groups["id"].Value, out var connection) ? handle(connection) : Error(404, "ConnectionNotFound", $"no connection {match.Groups["id"].Value}");

    private static (int, JsonNode) Error(int status, string code, string message) => (status, new JsonObject { ["Code"] = code, ["Message"] = message });

    private void Serve(HttpListenerContext context)
    {
        var request = context.Request;
        (int Status, JsonNode Body) reply;
        var auth = request.Headers["Authorization"];
        // A caller passes only if its token is exactly one of the strings in AcceptedTokens; the
        // real service validates the bearer token itself rather than looking it up in a fixed
        // list.
        if (auth == null || !auth.StartsWith("Bearer ", StringComparison.Ordinal) || !AcceptedTokens.ContainsKey(auth["Bearer ".Length..]))
        {
            reply = Error(401, "Unauthorized", "a valid bearer token is required");
        }
        else
        {
            var path = Uri.UnescapeDataString(request.Url!.AbsolutePath.TrimStart('/'));
            using var reader = new StreamReader(request.InputStream);
            var text = reader.ReadToEnd();
            reply = Error(404, "NotFound", $"no route for {request.HttpMethod} /{path}");
            foreach (var (method, pattern, handle) in _routes)
            {
                var match = pattern.Match(path);
                if (method == request.HttpMethod && match.Success)
                {
                    reply = handle(match, request, text.Length == 0 ? null : JsonNode.Parse(text));
                    break;
                }
            }
        }

        StandIns.ListenerLoop.WriteJson(context.Response, reply.Status, reply.Body);
    }
}
