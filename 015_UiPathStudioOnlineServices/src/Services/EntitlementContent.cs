/*
 * Typed form of an entitlement's JSON metadata.
 */
namespace UiPath.Studio.OnlineServices.Services;

public sealed class EntitlementContent
{
    public string Type { get; set; }
    public string Value { get; set; }
    public bool? Entitled { get; set; }
}
