/*
 * Manages extensions by type: it exposes the overall installation status, reports one extension's
 * status, sets a default install method, installs, uninstalls and cleans up for the product.
 * Install, uninstall and cleanup come in blocking and task-based forms, and install defaults its
 * method to None.
 */
using System.Threading.Tasks;
using UiPath.DriverExtensions.Services.Interfaces;

namespace UiPath.DriverExtensions
{
    public interface IDriverExtensionsHandler
    {
        InstallationStatus InstallationStatus { get;}

        ExtensionStatus GetExtensionStatus(ExtensionType extensionType);

        void SetDefaultInstallMethod(ExtensionType extensionType, InstallMethodName methodName);

        bool InstallExtension(ExtensionType extensionType, InstallMethodName methodName = InstallMethodName.None);

        bool UninstallExtension(ExtensionType extensionType);

        void CleanupExtensionsForProduct();

        Task<bool> InstallExtensionAsync(ExtensionType extensionType, InstallMethodName methodName = InstallMethodName.None);

        Task<bool> UninstallExtensionAsync(ExtensionType extensionType);

        Task CleanupExtensionsForProductAsync();
    }
}
