/*
 * Server error codes with fixed numbers; Unknown, being zero, is the default.
 */
namespace UiPath.Service.Api
{
    public enum ServerErrorCode
    {
        Unknown = 0,
        InvalidRequest = 1000,
        InvalidLicenseKey = 1203,
        InvalidLoginMethod = 1415,
    }
}
