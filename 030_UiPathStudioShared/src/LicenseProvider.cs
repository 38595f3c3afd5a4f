/*
 * Where a licence comes from, with Undefined first and therefore the default.
 */
namespace UiPath.Studio.Shared
{
    public enum LicenseProvider
    {
        Undefined,
        External,
        Internal,
        Orchestrator
    }
}
