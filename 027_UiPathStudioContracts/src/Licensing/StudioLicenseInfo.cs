/*
 * Serializable pair of a license edition and an optional SKU that is null when not set.
 */
using UiPath.Studio.Contracts.Features;

namespace UiPath.Studio.Contracts.Licensing
{
    [System.Serializable]
    public sealed class StudioLicenseInfo
    {
        public Edition Edition { get; set; }
        public LicenseSku? Sku { get; set; }
    }
}
