/*
 * Options for a cloud entitlements query, with cached values disallowed unless requested.
 */
namespace UiPath.Studio.OnlineServices.Services;

public sealed record CloudEntitlementsQuerySettings(bool CanUseCachedValues = false);
