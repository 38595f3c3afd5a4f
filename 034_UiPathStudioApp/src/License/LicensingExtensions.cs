/*
 * Treats a registration state as active when the license is active or in its grace period.
 */
using UiPath.Studio.Contracts.Licensing;

namespace UiPath.Studio.App.License;

public static class LicensingExtensions
{
    public static bool IsActiveState(this RegistrationState state) => 
        state is RegistrationState.ActiveLicense or RegistrationState.ActiveLicenseInGracePeriod;
}
