/*
 * Reports whether the process is elevated, the user is an administrator, and the system is macOS.
 */
namespace UiPath.DriverExtensions.Services.Interfaces
{
    public interface ISystemInfoService
    {
        bool IsCurrentProcessRunningWithAdminRights { get; }

        bool IsUserInAdministratorsGroup { get; }

        bool IsOSX { get; }
    }
}
