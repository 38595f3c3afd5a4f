/*
 * Installs, uninstalls and queries driver extensions by ExtensionType, all asynchronously; install
 * and uninstall return a bool, and status comes back as ExtensionStatus.
 */
using System.Threading.Tasks;
using UiPath.DriverExtensions;

namespace UiPath.Studio.Contracts.SetupExtensions
{
    public interface ISetupExtensionsService
    {
        Task<bool> InstallDriverExtension(ExtensionType extensionType);
        Task<bool> UninstallDriverExtension(ExtensionType extensionType);
        Task<IDriverExtensionsHandler> GetExtensionsHandler();
        Task<ExtensionStatus> GetExtensionStatus(ExtensionType extensionType);
    }
}
