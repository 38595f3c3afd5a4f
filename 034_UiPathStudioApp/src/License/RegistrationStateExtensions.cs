/*
 * Counts both a fully active license and one in its grace period as active.
 */
namespace UiPath.Studio.App.License
{
    public static class RegistrationStateExtensions
    {
        public static bool IsActiveState(this RegistrationState state) =>
            state is RegistrationState.ActiveLicense or RegistrationState.ActiveLicenseInGracePeriod;
    }
}
