/*
 * Translates a licensing product code into a profile key string for the ILicenseProfileService
 * contract, using a fixed switch over six product codes.
 */
using UiPath.Studio.Contracts.Profile;


namespace UiPath.Studio.App.License
{
    public sealed class LicenseProfileService : ILicenseProfileService
    {
        public string GetProfileKeyFromProduct(string product)
        {
            // Matching is exact and case-sensitive. Null or any unlisted code falls to default and
            // yields an empty string, never null. For example, "STDXNU" gives "Business".
            switch (product)
            {
                case "STDCU":
                case "STDNU":
                    return "Development";
                case "STDXCU":
                case "STDXNU":
                    return "Business";
                case "STDPROCU":
                case "STDPRONU":
                    return "Development";
                default:
                    return string.Empty;
            }
        }
    }
}
