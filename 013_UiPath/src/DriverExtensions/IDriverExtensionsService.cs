/*
 * Declares a service that reports driver-extension installation status per scope and hands out
 * extension handlers, each in a blocking and an awaitable form.
 */
using System.Threading.Tasks;

namespace UiPath.DriverExtensions
{
    public interface IDriverExtensionsService
    {
        bool IsSilent { get; }

        string Language { get; }

        InstallationStatus GetInstallationStatus(InstallationScope installationScope);

        Task<InstallationStatus> GetInstallationStatusAsync(InstallationScope installationScope);

        IDriverExtensionsHandler GetExtensionsHandler(InstallationScope installationScope);

        Task<IDriverExtensionsHandler> GetExtensionsHandlerAsync(InstallationScope installationScope);

        /// <summary>
        /// Builds a handler from a status string instead of querying a scope.
        /// </summary>
        IDriverExtensionsHandler GetExtensionsHandlerFromJson(string statusJson);
    }
}
