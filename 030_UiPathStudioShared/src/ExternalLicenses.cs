/*
 * Registers the Actipro component license with ActiproLicenseManager, using the key and serial set
 * here.
 */
using ActiproSoftware.Products;

namespace UiPath.Studio.Shared
{
    public static class ExternalLicenses
    {
        public static void Register()
        {
            var activiproKey = "UiPath";
            var activiproSerial = "YOUR-ACTIPRO-LICENSE-SERIAL";
            ActiproLicenseManager.RegisterLicense(activiproKey, activiproSerial);
        }
    }
}
