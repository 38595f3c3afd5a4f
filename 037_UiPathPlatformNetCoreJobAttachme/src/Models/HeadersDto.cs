/*
 * Carries upload header names and values as parallel arrays.
 */
namespace UiPath.Platform.NetCore.JobAttachments.Models;

internal record HeadersDto
{
    public string[] Keys { get; set; }
    public string[] Values { get; set; }
}
