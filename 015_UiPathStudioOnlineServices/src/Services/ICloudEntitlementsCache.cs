namespace UiPath.Studio.OnlineServices.Services;

/// <summary>The entitlements queried in this session, by name (CloudEntitlementsCache).</summary>
internal interface ICloudEntitlementsCache : ICacheService<Entitlement>;
