/*
 * The install method to use: none, or the default one.
 */
namespace UiPath.DriverExtensions
{
    public enum InstallMethodName
    {
        None,
        Default,
    }
}
