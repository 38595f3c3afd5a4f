/*
 * Exposes a StudioLicense.
 */
namespace UiPath.Studio.Shared
{
    public interface ILicenseInfoService
    {
        StudioLicense License { get; }
    }
}
