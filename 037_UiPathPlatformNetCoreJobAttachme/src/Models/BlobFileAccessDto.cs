/*
 * Holds the blob URI, verb and optional headers for an upload or download; a JSON without Uri
 * fails to deserialize.
 */
using Newtonsoft.Json;

namespace UiPath.Platform.NetCore.JobAttachments.Models;

internal record BlobFileAccessDto
{
    [JsonProperty(Required = Required.Always)]
    public Uri Uri { get; init; }
    public string Verb { get; init; }
    public bool RequiresAuth { get; init; }
    public HeadersDto Headers { get; init; }

    public bool HasHeaders()
    {
        // Both arrays must be non-empty to count as having headers.
        return Headers is { Keys.Length: > 0, Values.Length: > 0 };
    }
}
