// Stand-in for the cloud services the online services of part 015 call, on 127.0.0.1 only, for
// organizations at /{org} and their tenants at /{org}/{tenant}:
//   GET {org}/portal_/api/organization/UserOrganizationInfo  the organization of the caller
//   GET {org}/{tenant}/odata/Settings/...GetWebSettings()     the tenant's web settings, with the
//                                                            api-supported-versions header
//   GET {org}/{tenant}/odata/Users/...GetCurrentUser         the signed-in user
//   GET {org}/{tenant}/odata/Users/...GetCurrentPermissions  that user's permissions
//   {org}/lease_/... and {org}/license_/...                  the licence server: it always refuses
//   GET {org}/featureflags_/api/v2/clientprovider/{app}       the flags in FeatureFlags, for a request
//                                                            whose context (base64 JSON) names that app
// Callers are known by their bearer token (AddUser); an unknown or missing token is answered 401.
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace CloudServicesServer;

public sealed record User(string Organization, string Tenant, string UserName, string EmailAddress, string[] Permissions);

public sealed class Server : IDisposable
{
    private const string Org = "(?<org>[^/_]+)", Tenant = "(?<tenant>[^/_]+)";
    private readonly HttpListener _listener = new();
    private readonly List<(string Method, Regex Path, Func<Match, User, (int, JsonNode)> Handle)> _routes = new();
    private readonly ConcurrentDictionary<string, User> _users = new();
    private readonly ThreadLocal<JsonNode> _context = new();

    public Server(int port)
    {
        BaseAddress = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(BaseAddress);

        Map("GET", $"{Org}/portal_/api/organization/UserOrganizationInfo", (m, u) => Own(m, u, () => (200, new JsonObject
        {
            ["accountUserDto"] = new JsonObject { ["companyName"] = $"{u.Organization} Inc.", ["accountLogicalName"] = u.Organization }
        })));
        Map("GET", $@"{Org}/{Tenant}/odata/Settings/UiPath\.Server\.Configuration\.OData\.GetWebSettings\(\)", (m, u) => Own(m, u, () => (200, new JsonObject
        {
            ["Keys"] = new JsonArray("CloudRPA.Instance.Enabled", "TenantKey"),
            ["Values"] = new JsonArray("true", TenantKey(u))
        })));
        Map("GET", $@"{Org}/{Tenant}/odata/Users/UiPath\.Server\.Configuration\.OData\.GetCurrentUser", (m, u) => Own(m, u, () => (200, new JsonObject
        {
            ["UserName"] = u.UserName,
            ["EmailAddress"] = u.EmailAddress,
            ["TenantDisplayName"] = u.Tenant
        })));
        Map("GET", $@"{Org}/{Tenant}/odata/Users/UiPath\.Server\.Configuration\.OData\.GetCurrentPermissions", (m, u) => Own(m, u, () => (200, new JsonObject
        {
            ["Permissions"] = new JsonArray(u.Permissions.Select(p => (JsonNode)p).ToArray())
        })));
        Map("GET", $"{Org}/(lease|license)_/.*", (m, u) => Refuse());
        Map("GET", $"{Org}/featureflags_/api/v2/clientprovider/(?<app>[^/]+)", (m, u) => Own(m, u, () => Flags(m.Groups["app"].Value)));
        Map("POST", $"{Org}/(lease|license)_/.*", (m, u) => Refuse());
    }

    public string BaseAddress { get; }

    /// <summary>The feature flags the flags service hands out, by key (bool, string, int or double values).</summary>
    public ConcurrentDictionary<string, object> FeatureFlags { get; } = new();

    /// <summary>The API versions the tenants' settings answer says the server supports.</summary>
    public string ApiSupportedVersions { get; set; } = "20.10";

    /// <summary>Makes a user known by its bearer token; returns the tenant's URL as a robot would be connected to it.</summary>
    public string AddUser(string token, User user)
    {
        _users[token] = user;
        return $"{BaseAddress}{user.Organization}/{user.Tenant}";
    }

    public void Start() => StandIns.ListenerLoop.Start(_listener, Serve);

    public void Dispose() => _listener.Close();

    /// <summary>The tenant's key, made from its name, the same on every call.</summary>
    public static string TenantKey(User user) => new Guid(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(user.Organization + "/" + user.Tenant))).ToString();

    private void Map(string method, string pattern, Func<Match, User, (int, JsonNode)> handle) =>
        _routes.Add((method, new Regex("^" + pattern + "$", RegexOptions.CultureInvariant), handle));

    // A user sees only its own organization and tenant.
    private static (int, JsonNode) Own(Match match, User user, Func<(int, JsonNode)> handle) =>
        match.Groups["org"].Value == user.Organization && (!match.Groups["tenant"].Success || match.Groups["tenant"].Value == user.Tenant)
            ? handle()
            : Error(403, "not a member of this organization or tenant");

    // The flags answer for the app the request's context names (Serve reads the context parameter as sent: base64 keeps its '+').
    private (int, JsonNode) Flags(string app)
    {
        if (_context.Value?["AppName"]?.GetValue<string>() != app)
            return Error(400, "the context does not name this app");
        return (200, new JsonArray(FeatureFlags.Select(f => (JsonNode)new JsonObject
        {
            ["key"] = f.Key,
            ["kind"] = f.Value switch { bool => "Bool", int => "Int", double => "Float", _ => "String" },
            ["value"] = System.Text.Json.JsonSerializer.SerializeToNode(f.Value)
        }).ToArray()));
    }

    // The licence server of this stand-in grants nothing: every licence and entitlement query is refused.
    private static (int, JsonNode) Refuse() => Error(403, "licensing is not available");

    private static (int, JsonNode) Error(int status, string message) => (status, new JsonObject { ["message"] = message });

    private static JsonNode ReadContext(string context)
    {
        try
        {
            return context == null ? null : JsonNode.Parse(Convert.FromBase64String(context));
        }
        catch (Exception e) when (e is FormatException or System.Text.Json.JsonException)
        {
            return null;
        }
    }

    private void Serve(HttpListenerContext context)
    {
        var request = context.Request;
        (int Status, JsonNode Body) reply;
        var auth = request.Headers["Authorization"];
        if (auth == null || !auth.StartsWith("Bearer ", StringComparison.Ordinal) || !_users.TryGetValue(auth["Bearer ".Length..], out var user))
        {
            reply = Error(401, "a known bearer token is required");
        }
        else
        {
            var path = Uri.UnescapeDataString(request.Url!.AbsolutePath.TrimStart('/'));
            request.InputStream.CopyTo(Stream.Null);
            _context.Value = ReadContext(request.Url.Query.TrimStart('?').Split('&').Where(p => p.StartsWith("context=", StringComparison.Ordinal)).Select(p => Uri.UnescapeDataString(p["context=".Length..])).FirstOrDefault());
            reply = Error(404, $"no route for {request.HttpMethod} /{path}");
            foreach (var (method, pattern, handle) in _routes)
            {
                var match = pattern.Match(path);
                if (method == request.HttpMethod && match.Success)
                {
                    reply = handle(match, user);
                    break;
                }
            }
        }

        context.Response.Headers["api-supported-versions"] = ApiSupportedVersions;
        StandIns.ListenerLoop.WriteJson(context.Response, reply.Status, reply.Body);
    }
}
