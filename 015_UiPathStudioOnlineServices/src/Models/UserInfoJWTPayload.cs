/*
 * Carries user and organization ids, both defaulting to null when omitted.
 */
namespace UiPath.Studio.OnlineServices.Models
{
    public record UserInfoJWTPayload(string UserId = null, string OrganizationId = null);
}
