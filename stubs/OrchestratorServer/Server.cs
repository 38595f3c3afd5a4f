// Stand-in for the orchestration server (see Program.cs): an HttpListener on 127.0.0.1 with a
// table of routes. Each area of the API maps its own routes (Folders.cs, AutopilotData.cs, NuGetFeed.cs,
// JobAttachments.cs); a new
// area is one more class with a Map method, called from the constructor below.
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace OrchestratorServer;

/// <summary>One request as the handlers see it: the path's named groups, the query, the body.</summary>
public sealed record Call(Match Path, System.Collections.Specialized.NameValueCollection Query, byte[] Body, string ContentType)
{
    public string this[string group] => Path.Groups[group].Value;

    public JsonNode Json => Body.Length == 0 ? null : JsonNode.Parse(Body);

    public System.Collections.Specialized.NameValueCollection Headers { get; init; } = new();
}

/// <summary>A handler's answer: status, content type and body.</summary>
public sealed record Reply(int Status, string ContentType = null, byte[] Body = null)
{
    public Dictionary<string, string> Headers { get; } = new();

    public static Reply Json(JsonNode node, int status = 200) =>
        new(status, "application/json", Encoding.UTF8.GetBytes(node?.ToJsonString() ?? "null"));

    public static Reply Error(int status, string message) =>
        Json(new JsonObject { ["message"] = message }, status);

    public static readonly Reply NoContent = new(204);
}

public sealed class Server : IDisposable
{
    private readonly HttpListener _listener = new();
    private readonly List<(string Method, Regex Path, Func<Call, Reply> Handle)> _routes = new();

    public Server(int port)
    {
        BaseAddress = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(BaseAddress);
        new Folders().Map(this);
        new AutopilotData(BaseAddress).Map(this);
        new NuGetFeed().Map(this);
        new JobAttachments(BaseAddress, () => ApiSupportedVersions).Map(this);
    }

    public string BaseAddress { get; }

    /// <summary>The API versions the server says it supports (HEAD odata/$metadata).</summary>
    public string ApiSupportedVersions { get; set; } = "19.0,20.0";

    /// <summary>Adds a route: the path (without the leading '/', unescaped) must match the whole pattern.</summary>
    public void Map(string method, string pattern, Func<Call, Reply> handle) =>
        _routes.Add((method, new Regex("^" + pattern + "$", RegexOptions.CultureInvariant), handle));

    public void Start() => StandIns.ListenerLoop.Start(_listener, Serve);

    public void Dispose() => _listener.Close();

    private void Serve(HttpListenerContext context)
    {
        var request = context.Request;
        Reply reply;
        try
        {
            var path = Uri.UnescapeDataString(request.RawUrl.Split('?')[0].TrimStart('/'));
            using var body = new MemoryStream();
            request.InputStream.CopyTo(body);
            reply = Reply.Error(404, $"no route for {request.HttpMethod} /{path}");
            foreach (var (method, pattern, handle) in _routes)
            {
                var match = pattern.Match(path);
                if (method == request.HttpMethod && match.Success)
                {
                    reply = handle(new Call(match, request.QueryString, body.ToArray(), request.ContentType) { Headers = request.Headers });
                    break;
                }
            }
        }
        catch (Exception e) when (e is JsonException or FormatException or InvalidOperationException)
        {
            reply = Reply.Error(400, e.Message);
        }

        var response = context.Response;
        response.StatusCode = reply.Status;
        foreach (var (name, value) in reply.Headers)
        {
            response.Headers[name] = value;
        }
        if (reply.ContentType != null)
        {
            response.ContentType = reply.ContentType;
        }
        if (reply.Body != null)
        {
            response.ContentLength64 = reply.Body.Length;
            response.OutputStream.Write(reply.Body);
        }
        response.Close();
    }
}
