/*
 * An immutable record carrying a product's licensing flags, here only read-only.
 */
namespace UiPath.Studio.App.License
{
    public sealed record LicensingFeatures(bool IsReadonly);
}
