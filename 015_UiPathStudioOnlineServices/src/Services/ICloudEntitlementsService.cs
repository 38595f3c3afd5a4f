/*
 * Opens entitlement query sessions with optional settings; availability is a nullable bool.
 */
namespace UiPath.Studio.OnlineServices.Services;

public interface ICloudEntitlementsService
{
    bool? IsAvailable { get; }

    ICloudEntitlementsQuerySession CreateSession(CloudEntitlementsQuerySettings settings = null);
}
