/*
 * Declares a launcher that checks installation status per scope and runs setup-extension commands,
 * reporting success.
 */
using System.Threading.Tasks;

namespace UiPath.DriverExtensions
{
    internal interface ISetupExtensionsLauncher
    {
        bool IsSilent { get; }

        string Language { get; }

        Task<InstallationStatus> GetInstallationStatus(InstallationScope installationScope);

        Task<bool> RunSetupExtensionsCommand(string command);
    }
}
