/*
 * Answers installation status queries and hands out extension handlers, picking one launcher at
 * construction: ExtensionControlLauncher on macOS, SetupExtensionsLauncher otherwise. Status comes
 * from that launcher, or from a JSON string in GetExtensionsHandlerFromJson, and is wrapped in a
 * DriverExtensionsHandler that shares this service's launcher, logger and system info. The
 * synchronous methods block on the async path. Failures are logged and turned into a null status,
 * which in turn yields a null handler.
 */
using System;
using System.Threading.Tasks;

using UiPath.DriverExtensions.Services;
using UiPath.DriverExtensions.Services.Interfaces;
using TelemetryClient.Contracts;

namespace UiPath.DriverExtensions
{
    public class DriverExtensionsService : IDriverExtensionsService
    {
        /// <summary>
        /// Both values come from the launcher, which may differ from the config;
        /// ExtensionControlLauncher, for one, replaces an empty language with the current UI
        /// culture name.
        /// </summary>
        public bool IsSilent { get { return _currentLauncher.IsSilent; } }
        public string Language { get { return _currentLauncher.Language; } }

        private IDriverExtensionsConstants _constants;
        private IDriverExtensionsLogger _logger;
        private ISystemInfoService _systemInfoService;
        private ISetupExtensionsLauncher _currentLauncher;

        internal DriverExtensionsService(IDriverExtensionsConstants constants, IDriverExtensionsUserInterface userInterface, IDriverExtensionsLogger logger, bool isSilent, ITelemetryClient telemetryClient, IProcessService processService, ISystemInfoService systemInfoService, IFileService fileService, string language)
        {
            _constants = constants;
            _logger = logger;
            // Must be assigned before CreatePlatformExtensionLauncher runs, because that method
            // reads _systemInfoService.IsOSX; moving this line below it would throw a
            // NullReferenceException.
            _systemInfoService = systemInfoService;
            _currentLauncher = CreatePlatformExtensionLauncher(
                constants, userInterface, isSilent, telemetryClient, processService, fileService, language);
        }

        /// <summary>
        /// Launches the setupExtensions executable and retrieves the machine's installation status
        /// </summary>
        /// <param name="installationScope">If, instead of a nominal call on the machine, the system status needs to be emulated for a different machine setup, the scope of that emulated machine needs to be passed as parameter </param>
        /// <returns>Null if there was any system failure at any point, meaning that an installation check couldn't be performed</returns>
        public InstallationStatus GetInstallationStatus(InstallationScope installationScope)
        {
            try
            {
                // Task.Run moves the async call onto a thread-pool thread, so blocking on Result
                // does not wait on a captured synchronization context; an exception reaching
                // Result arrives wrapped in an AggregateException and is caught below.
                Task<InstallationStatus> task = Task.Run<InstallationStatus>(async () => await GetInstallationStatusAsync(installationScope));
                return task.Result;
            }
            catch (Exception ex)
            {
                _logger.Log($"Exception: {ex}");
                return null;
            }
        }

        /// <returns>Null if there was any system failure at any point, meaning that an installation check couldn't be performed</returns>
        public async Task<InstallationStatus> GetInstallationStatusAsync(InstallationScope installationScope)
        {
            try
            {
                // The launcher may return null itself, for example when its executable is missing,
                // and that null passes through unchanged.
                InstallationStatus installationStatus = await _currentLauncher.GetInstallationStatus(installationScope);
                return installationStatus;
            }
            catch (Exception ex)
            {
                _logger.Log($"Exception getting the installation status: {ex}");
                return null;
            }
        }

        public IDriverExtensionsHandler GetExtensionsHandler(InstallationScope installationScope)
        {
            // A null status from either getter ends up as a null handler, so callers must check
            // the result.
            InstallationStatus installationStatus = GetInstallationStatus(installationScope);
            return GetExtensionHandlerFromInstallationStatus(installationStatus);
        }

        public async Task<IDriverExtensionsHandler> GetExtensionsHandlerAsync(InstallationScope installationScope)
        {
            InstallationStatus installationStatus = await GetInstallationStatusAsync(installationScope);
            return GetExtensionHandlerFromInstallationStatus(installationStatus);
        }

        public IDriverExtensionsHandler GetExtensionsHandlerFromJson(string statusJson)
        {
            // Skips the launcher entirely; the status is whatever Parse makes of the given JSON,
            // and a null result yields a null handler.
            InstallationStatus installationStatus = InstallationStatus.Parse(statusJson, _logger);
            return GetExtensionHandlerFromInstallationStatus(installationStatus);
        }

        private IDriverExtensionsHandler GetExtensionHandlerFromInstallationStatus(InstallationStatus installationStatus)
        {
            if (installationStatus == null)
            {
                return null;
            }
            // The handler gets this service's launcher, so commands it runs use the same language
            // and silent settings as the status query.
            return new DriverExtensionsHandler(installationStatus, _currentLauncher, _logger, _systemInfoService, _constants.InstallerName);
        }

        private ISetupExtensionsLauncher CreatePlatformExtensionLauncher(IDriverExtensionsConstants constants, IDriverExtensionsUserInterface userInterface, bool isSilent, ITelemetryClient telemetryClient, IProcessService processService, IFileService fileService, string language)
        {
            if (_systemInfoService.IsOSX)
            {
                return new ExtensionControlLauncher(constants, userInterface, _logger, telemetryClient, processService, fileService, language, isSilent);
            }
            else
            {
                return new SetupExtensionsLauncher(constants, userInterface, _logger, telemetryClient, processService, fileService, language, isSilent);
            }
        }
    }
}
