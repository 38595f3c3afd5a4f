// Stand-in for the orchestration server's job attachments API and the blob store behind it (see
// Program.cs): attachments are created by name, their file is written and read through the upload
// URI each one carries, and they are bound to jobs. Server calls must carry a bearer token; the
// blob URIs must not. HEAD odata/$metadata answers the API versions the server supports.
using System.Text.Json.Nodes;

namespace OrchestratorServer;

public sealed class JobAttachments
{
    private const string Id = @"(?<id>[0-9a-fA-F-]{36})";

    private readonly string _baseAddress;
    private readonly Func<string> _supportedVersions;
    private readonly object _lock = new();
    private readonly Dictionary<Guid, (string Name, byte[] File, List<Guid> Jobs)> _attachments = new();

    public JobAttachments(string baseAddress, Func<string> supportedVersions)
    {
        _baseAddress = baseAddress;
        _supportedVersions = supportedVersions;
    }

    public void Map(Server server)
    {
        server.Map("HEAD", @"odata/\$metadata", c => new Reply(200) { Headers = { ["api-supported-versions"] = _supportedVersions() } });
        server.Map("POST", "odata/Attachments", c => Authorized(c, () =>
        {
            var name = (string)c.Json?["Name"];
            if (string.IsNullOrWhiteSpace(name))
                return Reply.Error(400, "Name is required");
            var id = Guid.NewGuid();
            _attachments[id] = (name, null, new List<Guid>());
            return Reply.Json(Attachment(id), 201);
        }));
        server.Map("GET", $@"odata/Attachments\({Id}\)", c => Authorized(c, () =>
            _attachments.ContainsKey(Guid.Parse(c["id"])) ? Reply.Json(Attachment(Guid.Parse(c["id"]))) : Reply.Error(404, "no such attachment")));
        server.Map("POST", "api/JobAttachments/Post", c => Authorized(c, () =>
        {
            if (!Guid.TryParse((string)c.Json?["attachmentId"], out var id) || !_attachments.TryGetValue(id, out var attachment))
                return Reply.Error(404, "no such attachment");
            if (!Guid.TryParse((string)c.Json["jobKey"], out var job))
                return Reply.Error(400, "jobKey must be a job's key");
            if (!attachment.Jobs.Contains(job))
                attachment.Jobs.Add(job);
            var reply = Attachment(id);
            reply["JobKeys"] = new JsonArray(attachment.Jobs.Select(j => (JsonNode)j.ToString()).ToArray());
            return Reply.Json(reply);
        }));
        server.Map("PUT", $"attachment-blobs/{Id}", c => Blob(c, id =>
        {
            if (c.Headers["x-ms-blob-type"] != "BlockBlob")
                return Reply.Error(400, "x-ms-blob-type must be BlockBlob");
            _attachments[id] = _attachments[id] with { File = c.Body };
            return new Reply(201);
        }));
        server.Map("GET", $"attachment-blobs/{Id}", c => Blob(c, id =>
            _attachments[id].File is { } file ? new Reply(200, "application/octet-stream", file) : Reply.Error(404, "nothing uploaded")));
    }

    private JsonObject Attachment(Guid id) => new()
    {
        ["Id"] = id.ToString(),
        ["Name"] = _attachments[id].Name,
        ["BlobFileAccess"] = new JsonObject
        {
            ["Uri"] = $"{_baseAddress}attachment-blobs/{id}",
            ["Verb"] = "PUT",
            ["RequiresAuth"] = false,
            ["Headers"] = new JsonObject { ["Keys"] = new JsonArray("x-ms-blob-type"), ["Values"] = new JsonArray("BlockBlob") }
        }
    };

    private Reply Authorized(Call call, Func<Reply> handle)
    {
        // Any value that begins with "Bearer " passes and the token itself is never checked,
        // whereas the real server validates the token it is given.
        if (call.Headers["Authorization"]?.StartsWith("Bearer ", StringComparison.Ordinal) != true)
            return Reply.Error(401, "a bearer token is required");
        lock (_lock)
        {
            return handle();
        }
    }

    // Blob links are signed URIs: a request that also carries a bearer token is refused.
    private Reply Blob(Call call, Func<Guid, Reply> handle)
    {
        // Only the absence of an Authorization header is checked: the blob URI carries no
        // signature and none is verified, whereas a real signed blob link is refused when its
        // signature is missing or wrong.
        if (call.Headers["Authorization"] != null)
            return Reply.Error(403, "blob links take no Authorization header");
        lock (_lock)
        {
            return _attachments.ContainsKey(Guid.Parse(call["id"])) ? handle(Guid.Parse(call["id"])) : Reply.Error(404, "no such attachment");
        }
    }
}
