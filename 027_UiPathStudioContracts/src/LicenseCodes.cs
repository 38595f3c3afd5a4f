/*
 * Holds license code strings in pairs, a base code and a node-locked code, for each of three
 * editions: Studio, StudioX and Studio QA.
 */
namespace UiPath.Studio.Contracts
{
    public static class LicenseCodes
    {
        public const string StudioLicenseCode = "STDCU";
        public const string StudioNodeLockedLicenseCode = "STDNU";
        public const string StudioXLicenseCode = "STDXCU";
        public const string StudioXNodeLockedLicenseCode = "STDXNU";
        public const string StudioQALicenseCode = "STDTCU";
        public const string StudioQANodeLockedLicenseCode = "STDTNU";
    }
}
