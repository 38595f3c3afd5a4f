/*
 * Installs, uninstalls and cleans up driver extensions by building command strings and handing
 * them to a setup launcher. Status for each extension, including an ordered list of install
 * methods, comes from the injected InstallationStatus. The first method in that list acts as the
 * default, and SetDefaultInstallMethod reorders the list in place. The synchronous methods block
 * on their async counterparts and turn exceptions into a logged false. Cleanup picks either a
 * per-machine command or the status-supplied one, depending on admin rights and on which
 * extensions only this product references.
 */
#pragma warning disable CS0436 // Type conflicts with imported type
namespace UiPath.DriverExtensions
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using UiPath.DriverExtensions.Extensions;
    using UiPath.DriverExtensions.Services.Interfaces;

    internal class DriverExtensionsHandler : IDriverExtensionsHandler
    {
        /// <summary>
        /// Appended to install and cleanup commands as "/product-name=&lt;name&gt;".
        /// </summary>
        public static readonly string CommandArgument_ProductName = "/product-name";

        public static readonly string CommandArgument_Cleanup = "/cleanup-extensions-for-product";

        /// <summary>
        /// Per-machine cleanup switch, used instead of the status-supplied command when admin
        /// rights are both needed and available.
        /// </summary>
        public static readonly string CommandArgument_CleanupGlobal = "/cleanup-extensions-for-product-global";

        /// <summary>
        /// Appended when installing with a method that differs from the one currently installed.
        /// </summary>
        public static readonly string CommandArgument_ChangeInstallMethod = "/change-install-method";

        private readonly InstallationStatus _installationStatus;
        private readonly ISetupExtensionsLauncher _setupExtensionsLauncher;
        private readonly IDriverExtensionsLogger _logger;
        private readonly ISystemInfoService _systemInfoService;
        /// <summary>
        /// May be null or empty. Install omits the product argument in both cases, while cleanup
        /// refuses to run only when it is null.
        /// </summary>
        private readonly string _productName;

        public DriverExtensionsHandler(
            InstallationStatus installationStatus,
            ISetupExtensionsLauncher setupExtensionsLauncher,
            IDriverExtensionsLogger logger,
            ISystemInfoService systemInfoService,
            string productName)
        {
            this._installationStatus = installationStatus;
            this._setupExtensionsLauncher = setupExtensionsLauncher;
            this._logger = logger;
            this._systemInfoService = systemInfoService;
            this._productName = productName;
        }

        /// <summary>
        /// Plain indexer lookup; callers treat a null result as missing status.
        /// </summary>
        public ExtensionStatus GetExtensionStatus(ExtensionType extensionType)
            => this._installationStatus[extensionType];

        public InstallationStatus InstallationStatus => this._installationStatus;

        /// <summary>
        /// With no requested name, returns the first method, which is the default; otherwise
        /// returns the first method with a matching name. Returns null when the list is empty or
        /// nothing matches.
        /// </summary>
        private InstallMethod GetInstallMethod(
            ExtensionType extensionType,
            InstallMethodName requestedMethodName = InstallMethodName.None)
        {
            var installMethods = this.GetExtensionStatus(extensionType).InstallMethods;

            if (requestedMethodName == InstallMethodName.None)
            {
                return installMethods.FirstOrDefault();
            }

            return installMethods.FirstOrDefault(installMethod => installMethod.Name == requestedMethodName);
        }

        public void SetDefaultInstallMethod(ExtensionType extensionType, InstallMethodName requestedInstallMethodName)
        {
            // None means keep the current order.
            if (requestedInstallMethodName == InstallMethodName.None)
            {
                return;
            }

            // A null status or an empty list leaves everything unchanged.
            var installMethods = this.GetExtensionStatus(extensionType)?.InstallMethods;
            if (installMethods == null || installMethods.Count == 0)
            {
                return;
            }

            var index = installMethods.FindIndex(method => method.Name == requestedInstallMethodName);

            if (index == -1)
            {
                this._logger?.Log($"Unknown install method: {requestedInstallMethodName}");
                return;
            }

            this._logger?.Log($"Install command was changed to: {installMethods[index].InstallCommand}");

            // Swapping with index 0 puts the requested method first, where GetInstallMethod takes
            // it as the default when no method is named.
            installMethods.Swap(0, index);
        }

        public bool InstallExtension(
            ExtensionType extensionType, InstallMethodName methodName = InstallMethodName.None)
        {
            try
            {
                // Task.Run moves the async work to the thread pool before blocking on Result, so
                // the continuation does not need the caller's synchronization context. Failures
                // arrive wrapped in AggregateException and are logged here.
                return Task.Run(async () => await this.InstallExtensionAsync(extensionType, methodName)).Result;
            }
            catch (Exception ex)
            {
                this._logger.Log($"Exception: {ex}");
                return false;
            }
        }

        public async Task<bool> InstallExtensionAsync(
            ExtensionType extensionType, InstallMethodName methodName = InstallMethodName.None)
        {
            var extensionStatus = this.GetExtensionStatus(extensionType);
            if (extensionStatus == null)
            {
                this._logger.Log($"Failed to get the installation status for the {extensionType} extension");
                return false;
            }

            var installMethod = this.GetInstallMethod(extensionType, methodName);
            if (installMethod == null)
            {
                this._logger.Log(
                    $"Failed to get the installation method {methodName} for the {extensionType} extension");
                return false;
            }

            var command = installMethod.InstallCommand;
            // Example: install command X and product P give "X /product-name=P", and a method
            // change then adds " /change-install-method".
            if (!string.IsNullOrEmpty(this._productName))
            {
                command += $" {CommandArgument_ProductName}={this._productName}";
            }

            if (IsChangingInstallationMethod(extensionStatus, installMethod))
            {
                this._logger.Log(
                    $"Changing the installation method to {installMethod.Name} for the {extensionType} extension");
                command += $" {CommandArgument_ChangeInstallMethod}";
            }

            try
            {
                // The launcher's boolean is the result; an exception from the launcher becomes
                // false.
                return await this._setupExtensionsLauncher.RunSetupExtensionsCommand(command);
            }
            catch (Exception ex)
            {
                this._logger.Log($"Exception installing the extension: {ex}");
                return false;
            }
        }

        public bool UninstallExtension(ExtensionType extensionType)
        {
            try
            {
                return Task.Run(async () => await this.UninstallExtensionAsync(extensionType)).Result;
            }
            catch (Exception ex)
            {
                this._logger.Log($"Exception: {ex}");
                return false;
            }
        }

        public async Task<bool> UninstallExtensionAsync(ExtensionType extensionType)
        {
            var extensionStatus = this.GetExtensionStatus(extensionType);
            if (extensionStatus == null)
            {
                this._logger.Log($"No extension status for the {extensionType} extension");
                return false;
            }

            // Uninstall always uses the default (first) method's uninstall command, whichever
            // method is actually installed.
            var installMethod = this.GetInstallMethod(extensionType);
            if (installMethod == null)
            {
                this._logger.Log($"The {extensionType} extension has no install methods");
                return false;
            }

            try
            {
                return await this._setupExtensionsLauncher.RunSetupExtensionsCommand(installMethod.UninstallCommand);
            }
            catch (Exception ex)
            {
                this._logger.Log($"Exception uninstalling the extension: {ex}");
                return false;
            }
        }

        public void CleanupExtensionsForProduct()
        {
            try
            {
                // Blocks until cleanup finishes; the async method already logs launcher failures,
                // so this catch only sees exceptions raised outside that try.
                Task.Run(async () => await this.CleanupExtensionsForProductAsync()).Wait();
            }
            catch (Exception ex)
            {
                this._logger.Log($"Exception: {ex}");
            }
        }

        public async Task CleanupExtensionsForProductAsync()
        {
            // Only null is rejected; an empty name still runs, with an empty product argument.
            if (this._productName == null)
            {
                this._logger.Log("Cannot clean the extension for product without a product name");
                return;
            }

            var cleanupCommand = this.GetCleanupCommand();
            var command = $"{cleanupCommand} {CommandArgument_ProductName}={this._productName}";

            try
            {
                // The launcher's result is discarded; cleanup reports nothing back to its caller.
                await this._setupExtensionsLauncher.RunSetupExtensionsCommand(command);
            }
            catch (Exception ex)
            {
                this._logger.Log($"Exception cleaning the extension for product: {ex}");
            }
        }

        private string GetCleanupCommand()
        {
            // The && stops early, so when global cleanup is not possible, the extension scan and
            // its logging are skipped.
            if (this.CanRunCleanupGlobal() && this.NeedToUninstallWithAdminRights())
            {
                this._logger.Log("Running cleanup per machine because at least one extension was installed with admin rights");
                return CommandArgument_CleanupGlobal;
            }

            // Otherwise the product-scoped cleanup command comes from the installation status.
            return this._installationStatus.CleanupExtensionsForProductCommand;
        }

        private bool CanRunCleanupGlobal()
        {
            this._logger.Log(
                $"{nameof(this.CanRunCleanupGlobal)}" +
                $" isCurrentProcessRunningWithAdminRights: {this._systemInfoService.IsCurrentProcessRunningWithAdminRights}" +
                $", isUserInAdministratorsGroup: {this._systemInfoService.IsUserInAdministratorsGroup}" +
                $", isSilent: {this._setupExtensionsLauncher.IsSilent}");
            // An elevated process may always run global cleanup. Otherwise it needs a non-silent
            // launcher and a user in the Administrators group; for example, a silent run by an
            // unelevated admin returns false.
            if (this._systemInfoService.IsCurrentProcessRunningWithAdminRights)
            {
                return true;
            }

            if (this._setupExtensionsLauncher.IsSilent)
            {
                return false;
            }

            return this._systemInfoService.IsUserInAdministratorsGroup;
        }

        private bool NeedToUninstallWithAdminRights()
        {
            // Returns true at the first extension that has an installed method needing admin
            // rights and that only this product references.
            foreach (var extensionType in this._installationStatus.ExtensionTypes)
            {
                var extensionStatus = this._installationStatus[extensionType];
                if (IsExtensionInstalledWithAdminRights(extensionStatus) &&
                    ShouldUninstallExtension(extensionStatus, this._productName))
                {
                    this._logger.Log($"The extension {extensionType} needs to be uninstalled with admin rights");
                    return true;
                }
            }

            this._logger.Log("None of the extensions are installed with admin rights");
            return false;
        }

        private static bool IsExtensionInstalledWithAdminRights(ExtensionStatus extensionStatus)
            => extensionStatus.InstallMethods.Any(m => m.IsInstalled && m.NeedsAdminRights);

        private static bool ShouldUninstallExtension(ExtensionStatus extensionStatus, string productName)
        {
            // Zero or several references mean the extension is not this product's alone, so it is
            // left alone. The match ignores case, so "studio" equals "Studio".
            if (extensionStatus.ProductReferences.Count != 1)
            {
                return false;
            }

            return string.Equals(extensionStatus.ProductReferences[0], productName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True only when the extension is installed, some install method reports itself installed,
        /// and the first such method's name differs from the target's.
        /// </summary>
        private static bool IsChangingInstallationMethod(ExtensionStatus extensionStatus, InstallMethod targetInstallMethod)
        {
            if (!extensionStatus.IsInstalled)
            {
                return false;
            }

            var installedMethod = extensionStatus.InstallMethods.FirstOrDefault(m => m.IsInstalled);
            if (installedMethod == null || !installedMethod.IsInstalled)
            {
                return false;
            }

            return installedMethod.Name != targetInstallMethod.Name;
        }
    }
}
