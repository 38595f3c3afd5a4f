namespace UiPath.Studio.App.License;

/// <summary>
///     The state of the license.
/// </summary>
// NOTE: Do not change the values of the members of the enum, as they are stored in the license file.
public enum RegistrationState
{
    NoLicenseAvailable = 0,
    ActiveLicense = 1,
    ActiveLicenseInGracePeriod = 2,
    LicenseExpired = -1,
    BeforeStartDate = -2,
    SystemTimeTampering = -3,
    InvalidLicense = -4,
    LicenseDisabled = -5
}
