// Stand-in for the orchestration server's autopilot job data API and the blob store behind it
// (see Program.cs): the files of each job, written and read through the URIs it hands out.
using System.IO.Compression;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace OrchestratorServer;

public sealed class AutopilotData
{
    private const string Api = @"api/AutopilotForRobotsData/(?<job>[0-9a-fA-F-]{36})";

    private readonly string _baseAddress;
    private readonly object _lock = new();
    /// <summary>
    /// Job files live only in this process's memory, keyed by job id and then by full path, and are
    /// lost when it stops; a real blob store keeps them.
    /// </summary>
    private readonly Dictionary<Guid, SortedDictionary<string, byte[]>> _files = new();

    public AutopilotData(string baseAddress) => _baseAddress = baseAddress;

    public void Map(Server server)
    {
        server.Map("GET", Api, c => Locked(() => Reply.Json(new JsonArray(Files(c, c.Query["directoryPrefix"])
            .Where(f => Glob(c.Query["fileNameGlob"]).IsMatch(f.Key[(f.Key.LastIndexOf('/') + 1)..]))
            .Select(f => (JsonNode)new JsonObject { ["FullPath"] = f.Key, ["Size"] = f.Value.Length }).ToArray()))));
        server.Map("GET", Api + "/readdir", c => Access(c, c.Query["directoryPrefix"], "GET", directory: true));
        server.Map("GET", Api + "/writedir", c => Access(c, c.Query["directoryPrefix"], "PUT", directory: true));
        server.Map("GET", Api + "/write", c => string.IsNullOrEmpty(c.Query["fileName"])
            ? Reply.Error(400, "fileName is required")
            : Access(c, c.Query["fileName"], "PUT", directory: false));
        server.Map("DELETE", Api, c => Locked(() => { _files.Remove(Guid.Parse(c["job"])); return Reply.NoContent; }));
        server.Map("GET", Api + "/zip", c => Locked(() => Zip(Files(c, c.Query["directoryPrefix"]))));
        server.Map("PUT", @"blobs/(?<job>[0-9a-fA-F-]{36})/(?<path>.+)", c => Locked(() => Write(c)));
        server.Map("GET", @"blobs/(?<job>[0-9a-fA-F-]{36})/(?<path>.+)", c => Locked(() =>
            Store(c).TryGetValue(c["path"], out var data) ? new Reply(200, "application/octet-stream", data) : Reply.Error(404, $"no file {c["path"]}")));
    }

    private Reply Locked(Func<Reply> handle)
    {
        lock (_lock)
        {
            return handle();
        }
    }

    private SortedDictionary<string, byte[]> Store(Call call)
    {
        var job = Guid.Parse(call["job"]);
        if (!_files.TryGetValue(job, out var files))
        {
            _files[job] = files = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
        }
        return files;
    }

    private IEnumerable<KeyValuePair<string, byte[]>> Files(Call call, string directoryPrefix) =>
        Store(call).Where(f => string.IsNullOrEmpty(directoryPrefix) || f.Key.StartsWith(directoryPrefix.TrimEnd('/') + "/", StringComparison.Ordinal)).ToList();

    // '*' stands for any run of characters and '?' for one; no glob matches every name.
    private static Regex Glob(string glob) =>
        new("^" + Regex.Escape(string.IsNullOrEmpty(glob) ? "*" : glob).Replace(@"\*", ".*").Replace(@"\?", ".") + "$");

    // A directory URI ends in '/', and the caller appends the file's name to it.
    private Reply Access(Call call, string path, string verb, bool directory)
    {
        var suffix = !directory ? path : string.IsNullOrEmpty(path) ? "" : path.TrimEnd('/') + "/";
        var uri = $"{_baseAddress}blobs/{Guid.Parse(call["job"])}/{string.Join('/', suffix.Split('/').Select(Uri.EscapeDataString))}";
        return Reply.Json(new JsonObject { ["Uri"] = uri, ["Verb"] = verb });
    }

    private Reply Write(Call call)
    {
        Store(call)[call["path"]] = call.Body;
        return new Reply(201);
    }

    private static Reply Zip(IEnumerable<KeyValuePair<string, byte[]>> files)
    {
        using var buffer = new MemoryStream();
        using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, leaveOpen: true))
        {
            foreach (var (path, data) in files)
            {
                using var entry = zip.CreateEntry(path).Open();
                entry.Write(data);
            }
        }
        return new Reply(200, "application/zip", buffer.ToArray());
    }
}
