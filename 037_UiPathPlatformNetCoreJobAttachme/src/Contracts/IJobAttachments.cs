namespace UiPath.Platform.NetCore.JobAttachments.Contracts;

/// <summary>
/// Job attachments on the orchestration server: upload a file as an attachment, download it, bind
/// it to a job, and ask whether the server supports them.
/// </summary>
public interface IJobAttachments
{
    Task<AttachmentDto> UploadAttachmentAsync(string attachmentName, Stream file, CancellationToken cancellationToken = default);

    Task<Stream> DownloadAttachmentAsync(string attachmentId, CancellationToken cancellationToken = default);

    Task<AttachmentDto> BindAttachmentToJobAsync(string attachmentId, string jobKey, CancellationToken cancellationToken = default);

    Task<bool> CheckSupportAsync(CancellationToken cancellationToken);
}
