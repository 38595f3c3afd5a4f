namespace UiPath.Studio.OnlineServices.Services.Interfaces;

public static class OrgLicenseExtensions
{
    private const string SecondaryTrialLicensePrefix = "-TRIAL";

    /// <summary>
    /// Returns the active license. If <paramref name="licenses"/> contains a trial license, it will prefer the first non-trial license.
    /// </summary>
    public static OrgLicense GetActiveLicense(this OrgLicense[] licenses)
    {
        if (licenses == null) return null;
        if (licenses.Length == 0) return null;
        if (licenses.Length == 1) return licenses[0];

        return licenses.FirstOrDefault(l => l.SubscriptionCode?.Contains(SecondaryTrialLicensePrefix) == false) ?? licenses[0];
    }
}
