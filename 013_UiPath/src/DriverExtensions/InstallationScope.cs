/*
 * The four scopes that installation status and handlers are asked for.
 */
namespace UiPath.DriverExtensions
{
    public enum InstallationScope
    {
        User,
        Admin,
        AdminMSI,
        PerMachine,
    }
}
