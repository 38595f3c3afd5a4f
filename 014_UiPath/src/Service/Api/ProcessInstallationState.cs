/*
 * Installation progress of a process; NotInstalled, being zero, is the default.
 */
namespace UiPath.Service.Api
{
    public enum ProcessInstallationState
    {
        NotInstalled,
        Installing,
        Installed
    }
}
