/*
 * Supplies the directory paths, installer file name and deployment switch used by the extension
 * tooling.
 */
namespace UiPath.DriverExtensions
{
    public interface IDriverExtensionsConstants
    {
        string UiPathCommonDirectory { get; }
        string ExtensionControlPortableDirectory { get; }
        string InstallerName { get; }
        bool EnableUiPathCommonDeployment { get; }
    }
}
