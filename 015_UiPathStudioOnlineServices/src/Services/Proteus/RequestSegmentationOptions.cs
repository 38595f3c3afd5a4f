/*
 * Segmentation data serialized into the flag-service context; organization and user ids default to
 * Guid.Empty's text when not set.
 */
namespace UiPath.Studio.OnlineServices.Services.Proteus;

internal class RequestSegmentationOptions
{
    public string OrganizationId { get; set; } = Guid.Empty.ToString();
    public string TenantId { get; set; }
    public string UserId { get; set; } = Guid.Empty.ToString();
    public bool IsAnonymous { get; set; }
    public IEnumerable<KeyValuePair<string, ProteusCustomOptionValue>> CustomOptions { get; set; }
}
