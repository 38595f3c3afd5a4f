// Stand-in for the Postman API as 025's Postman document loader reads it (its address comes from
// UIPATH_POSTMAN_API_URL), on 127.0.0.1 only:
//   GET workspaces                the workspaces of the caller's API key
//   GET workspaces/{id}           one of them, with its collections and environments (ids and uids)
//   GET collections/{uid}         a collection: info (name, description) and its variables
//   GET environments/{uid}        an environment with its values
// Callers are known by their X-Api-Key header (Add); an unknown key is answered 401, and an id or
// uid of another key's workspace 404.
using System.Collections.Concurrent;
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace PostmanServer;

public sealed record Collection(string Name, string Description, Dictionary<string, string> Variables);

public sealed record Environment(string Name, Dictionary<string, string> Values);

public sealed record Workspace(string Name, string Type, Collection[] Collections, Environment[] Environments);

public sealed class Server : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly List<(Regex Path, Func<Match, List<(string Id, Workspace Workspace)>, (int, JsonNode)> Handle)> _routes = new();
    private readonly ConcurrentDictionary<string, List<(string Id, Workspace Workspace)>> _keys = new();

    public Server(int port)
    {
        BaseAddress = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(BaseAddress);

        Map("workspaces", (m, own) => (200, new JsonObject
        {
            ["workspaces"] = new JsonArray(own.Select(w => (JsonNode)new JsonObject { ["id"] = w.Id, ["name"] = w.Workspace.Name, ["type"] = w.Workspace.Type }).ToArray())
        }));
        Map("workspaces/(?<id>[^/]+)", (m, own) => Find(own.Where(w => w.Id == m.Groups["id"].Value).Select(w => new JsonObject
        {
            ["workspace"] = new JsonObject
            {
                ["id"] = w.Id,
                ["name"] = w.Workspace.Name,
                ["type"] = w.Workspace.Type,
                ["collections"] = new JsonArray(w.Workspace.Collections.Select((c, i) => Item(w.Id, "c", i, c.Name)).ToArray()),
                ["environments"] = new JsonArray(w.Workspace.Environments.Select((e, i) => Item(w.Id, "e", i, e.Name)).ToArray())
            }
        })));
        Map("collections/(?<id>[^/]+)-c(?<i>[0-9]+)", (m, own) => Find(Of(own, m, w => w.Collections).Select(c => new JsonObject
        {
            ["collection"] = new JsonObject
            {
                ["info"] = new JsonObject { ["name"] = c.Name, ["description"] = c.Description },
                ["item"] = new JsonArray(),
                ["variable"] = Variables(c.Variables)
            }
        })));
        Map("environments/(?<id>[^/]+)-e(?<i>[0-9]+)", (m, own) => Find(Of(own, m, w => w.Environments).Select(e => new JsonObject
        {
            ["environment"] = new JsonObject { ["name"] = e.Name, ["values"] = Variables(e.Values) }
        })));
    }

    public string BaseAddress { get; }

    /// <summary>Adds a workspace for an API key; returns its id. Its collections and environments get uids of the form {id}-c{n} and {id}-e{n}.</summary>
    public string Add(string apiKey, Workspace workspace)
    {
        var id = Guid.NewGuid().ToString("N");
        var own = _keys.GetOrAdd(apiKey, _ => new());
        lock (own)
        {
            own.Add((id, workspace));
        }
        return id;
    }

    public void Start() => StandIns.ListenerLoop.Start(_listener, Serve);

    public void Dispose() => _listener.Close();

    private void Map(string pattern, Func<Match, List<(string Id, Workspace Workspace)>, (int, JsonNode)> handle) =>
        _routes.Add((new Regex("^" + pattern + "$", RegexOptions.CultureInvariant), handle));

    /// <summary>
    /// Here id and uid are the same string. In the Postman API, a uid is the owner's user id, a
    /// dash and the id.
    /// </summary>
    private static JsonObject Item(string workspaceId, string kind, int index, string name) =>
        new() { ["id"] = $"{workspaceId}-{kind}{index}", ["uid"] = $"{workspaceId}-{kind}{index}", ["name"] = name };

    private static IEnumerable<T> Of<T>(List<(string Id, Workspace Workspace)> own, Match match, Func<Workspace, T[]> items) =>
        own.Where(w => w.Id == match.Groups["id"].Value).SelectMany(w => items(w.Workspace).Skip(int.Parse(match.Groups["i"].Value)).Take(1));

    private static JsonArray Variables(Dictionary<string, string> values) =>
        new((values ?? new()).Select(v => (JsonNode)new JsonObject { ["key"] = v.Key, ["value"] = v.Value, ["enabled"] = true }).ToArray());

    private static (int, JsonNode) Find(IEnumerable<JsonObject> found) =>
        found.FirstOrDefault() is { } answer ? (200, answer) : Error(404, "instanceNotFoundError");

    private static (int, JsonNode) Error(int status, string name) => (status, new JsonObject { ["error"] = new JsonObject { ["name"] = name } });

    private void Serve(HttpListenerContext context)
    {
        var request = context.Request;
        (int Status, JsonNode Body) reply;
        if (request.Headers["X-Api-Key"] is not { } key || !_keys.TryGetValue(key, out var own))
        {
            reply = Error(401, "AuthenticationError");
        }
        else
        {
            var path = Uri.UnescapeDataString(request.Url!.AbsolutePath.TrimStart('/'));
            reply = Error(404, "notFound");
            foreach (var (pattern, handle) in _routes)
            {
                var match = pattern.Match(path);
                // Only GET is answered, and any other method ends at the 404 above, while the
                // Postman API also creates, updates and deletes workspaces, collections and
                // environments.
                if (request.HttpMethod == "GET" && match.Success)
                {
                    lock (own)
                    {
                        reply = handle(match, own);
                    }
                    break;
                }
            }
        }

        StandIns.ListenerLoop.WriteJson(context.Response, reply.Status, reply.Body);
    }
}
