using Newtonsoft.Json;
using UiPath.Platform.NetCore.JobAttachments.Models;

namespace UiPath.Platform.NetCore.JobAttachments.Contracts;

/// <summary>An attachment as the server returns it; BlobFileAccess says where its file is stored.</summary>
public record AttachmentDto
{
    public Guid Id { get; init; }
    public string Name { get; init; }
    [JsonProperty]
    internal BlobFileAccessDto BlobFileAccess { get; init; }
}
