/*
 * Queries cloud license info asynchronously and exposes a CachedValue property.
 */
namespace UiPath.Studio.OnlineServices.Services.Interfaces;

public interface ICloudLicenseInfoService
{
    CloudLicenseInfo CachedValue { get; }
    Task<CloudLicenseInfo> QueryLicenseInfo(CancellationToken ct = default);
}
