/*
 * License codes as string constants: each product variant has a code ending in CU and a
 * node-locked code ending in NU.
 */
namespace UiPath.Studio.App.License;

public static class LicenseCodes
{
    public const string StudioLicenseCode = "STDCU";
    public const string StudioNodeLockedLicenseCode = "STDNU";
    public const string StudioXLicenseCode = "STDXCU";
    public const string StudioXNodeLockedLicenseCode = "STDXNU";
    public const string StudioProLicenseCode = "STDPROCU";
    public const string StudioProNodeLockedLicenseCode = "STDPRONU";
}
