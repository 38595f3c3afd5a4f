/*
 * Queries entitlements within a disposable session, either several names at once or a single one.
 * HasEntitlement returns a nullable bool, so null is a third possible outcome.
 */
namespace UiPath.Studio.OnlineServices.Services;

public interface ICloudEntitlementsQuerySession : IDisposable
{
    Task<IReadOnlyCollection<Entitlement>> GetEntitlements(string[] entitlements, CancellationToken ct = default);
    Task<Entitlement> GetEntitlement(string entitlement, CancellationToken ct = default);

    Task<bool?> HasEntitlement(string entitlement, CancellationToken ct = default);
}
