// Stand-in for the orchestration server's NuGet feeds (see Program.cs): a package pushed with
// PUT nuget/<feed> (the NuGet push protocol: multipart form data holding the .nupkg) is kept under
// the id and version its .nuspec names; GET nuget/<feed> lists what the feed holds and
// GET nuget/<feed>/<id>/<version> returns the package.
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;
using System.Xml.Linq;

namespace OrchestratorServer;

public sealed class NuGetFeed
{
    private readonly object _lock = new();
    private readonly Dictionary<string, SortedDictionary<string, byte[]>> _feeds = new(StringComparer.OrdinalIgnoreCase);

    public void Map(Server server)
    {
        server.Map("PUT", @"nuget/(?<feed>[^/]+)/?", c => Locked(() => Push(c)));
        server.Map("GET", @"nuget/(?<feed>[^/]+)/?", c => Locked(() => Reply.Json(new JsonArray(Feed(c["feed"])
            .Select(p => (JsonNode)new JsonObject { ["Id"] = p.Key.Split('/')[0], ["Version"] = p.Key.Split('/')[1], ["Size"] = p.Value.Length })
            .ToArray()))));
        server.Map("GET", @"nuget/(?<feed>[^/]+)/(?<id>[^/]+)/(?<version>[^/]+)", c => Locked(() =>
            Feed(c["feed"]).TryGetValue(Key(c["id"], c["version"]), out var data)
                ? new Reply(200, "application/octet-stream", data)
                : Reply.Error(404, $"no package {c["id"]} {c["version"]}")));
    }

    private Reply Locked(Func<Reply> handle)
    {
        lock (_lock)
        {
            return handle();
        }
    }

    private SortedDictionary<string, byte[]> Feed(string name)
    {
        if (!_feeds.TryGetValue(name, out var feed))
        {
            _feeds[name] = feed = new SortedDictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        }
        return feed;
    }

    private static string Key(string id, string version) => $"{id.ToLowerInvariant()}/{version.ToLowerInvariant()}";

    private Reply Push(Call call)
    {
        var package = Package(call);
        XElement metadata;
        using (var zip = new ZipArchive(new MemoryStream(package), ZipArchiveMode.Read))
        {
            var nuspec = zip.Entries.FirstOrDefault(e => !e.FullName.Contains('/') && e.Name.EndsWith(".nuspec", StringComparison.OrdinalIgnoreCase))
                ?? throw new InvalidOperationException("the package holds no .nuspec");
            using var stream = nuspec.Open();
            metadata = XDocument.Load(stream).Root?.Elements().FirstOrDefault(e => e.Name.LocalName == "metadata")
                ?? throw new InvalidOperationException("the .nuspec has no metadata");
        }
        string Value(string name) => metadata.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value
            ?? throw new InvalidOperationException($"the .nuspec has no {name}");

        var key = Key(Value("id"), Value("version"));
        var feed = Feed(call["feed"]);
        if (feed.ContainsKey(key))
        {
            return Reply.Error(409, $"the feed already holds {key}");
        }
        feed[key] = package;
        return new Reply(201);
    }

    // The push sends the package as the first part of a multipart form; a plain body is the package itself.
    private static byte[] Package(Call call)
    {
        var boundary = call.ContentType?.Split(';').Select(p => p.Trim())
            .FirstOrDefault(p => p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))?["boundary=".Length..].Trim('"');
        if (boundary == null)
        {
            return call.Body;
        }
        var body = call.Body;
        var delimiter = Encoding.ASCII.GetBytes("--" + boundary);
        var start = body.AsSpan().IndexOf(delimiter);
        var headersEnd = start < 0 ? -1 : body.AsSpan(start).IndexOf("\r\n\r\n"u8);
        if (headersEnd < 0)
        {
            throw new FormatException("the multipart body holds no part");
        }
        var content = start + headersEnd + 4;
        var end = body.AsSpan(content).IndexOf(Encoding.ASCII.GetBytes("\r\n--" + boundary));
        if (end < 0)
        {
            throw new FormatException("the multipart body is not closed");
        }
        return body.AsSpan(content, end).ToArray();
    }
}
