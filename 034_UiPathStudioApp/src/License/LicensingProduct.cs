/*
 * Pairs a product code with optional features that default to null.
 */
namespace UiPath.Studio.App.License
{
    public sealed record LicensingProduct(string Code, LicensingFeatures Features = null);
}
