/*
 * Holds license tag names; nameof makes each value equal its constant's identifier.
 */
namespace UiPath.Studio.OnlineServices.Services.Interfaces;

public static class KnownLicenseTags
{
    public const string UnifiedPricing = nameof(UnifiedPricing);
}
