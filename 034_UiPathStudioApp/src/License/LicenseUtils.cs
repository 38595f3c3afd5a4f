/*
 * Builds license values: a shared undefined license, an undefined license that carries an error
 * message, an edition parsed from a subscription code, and an end date from a numeric timestamp.
 */
using UiPath.Studio.Contracts.Licensing;

namespace UiPath.Studio.App.License;

public static class LicenseUtils
{
    /// <summary>
    /// Shared instance with all five trailing fields null.
    /// </summary>
    public static readonly StudioLicense UndefinedLicense = new(
        Edition.Undefined,
        RegistrationState.NoLicenseAvailable,
        LicenseProvider.Undefined,
        null, null, null, null, null
    );

    /// <summary>
    /// Returns a new license each call, differing from UndefinedLicense only in its final
    /// error-message argument.
    /// </summary>
    public static StudioLicense UndefinedLicenseWithErrorMessage(string errorMessage)
    {
        return new StudioLicense(Edition.Undefined, RegistrationState.NoLicenseAvailable, LicenseProvider.Undefined, null, null, null, null, errorMessage);
    }

    public static EditionWithDetails GetEditionFromSubscriptionCode(string subscriptionCode)
    {
        // Exact codes are matched before the prefix checks, so "ENT-UIPATH" maps to UiPathers
        // rather than Enterprise; unknown codes give Undefined.
        Edition edition = subscriptionCode switch
        {
            null => Edition.Undefined,
            "TRIAL" or "PRO-TRIAL" => Edition.Trial,
            "AAE" => Edition.Academic,
            "UIP" or "ENT-UIPATH" or "UiCLOUD" => Edition.UiPathers,
            "FREESKU" or "KIT" => Edition.Free,
            "PRO" or "NFR" => Edition.Enterprise,
            _ when subscriptionCode.StartsWith("ENT") => Edition.Enterprise,
            _ when subscriptionCode.StartsWith("COM") => Edition.Community,
            _ => Edition.Undefined
        };

        // The raw code is kept even when the edition is Undefined. For example, "COMMUNITY" yields
        // Community by prefix.
        return new EditionWithDetails(edition, subscriptionCode);
    }

    /// <summary>
    /// The value is read as Unix seconds: 86400 gives 1970-01-02, and zero or negative gives null.
    /// Only the date part of the UTC moment is kept.
    /// </summary>
    public static DateTime? GetLicenseEndDateFromTicks(long ticks)
    {
        return ticks > 0
            ? DateTimeOffset.FromUnixTimeSeconds(ticks).Date
            : null;
    }
}
