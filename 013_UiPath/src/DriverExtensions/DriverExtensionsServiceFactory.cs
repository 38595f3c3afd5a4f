/*
 * Builds a DriverExtensionsService from a config after IsValid approves it, returning null with a
 * logged reason when it does not. Each read of config.Logger creates a new adapter or null. When
 * LogFunc is missing, a WrappedLogger with no inner logger stands in for the service and for
 * ProcessService.
 */
using UiPath.DriverExtensions.Services;

namespace UiPath.DriverExtensions
{
    public class DriverExtensionsServiceFactory
    {
        public IDriverExtensionsService Build(DriverExtensionsServiceConfig config)
        {
            if (!config.IsValid())
            {
                WrappedLogger logger = new WrappedLogger(config.Logger, "UiPath.DriverExtensions: ");
                logger.Log("Cannot build an instance of " + typeof(IDriverExtensionsService).Name + ": the configuration is invalid");
                return null;
            } 
            return new DriverExtensionsService(
                config.DriverExtensionsConstants, 
                config.UserInterface, 
                config.Logger ?? new WrappedLogger(null), 
                config.IsSilent, 
                config.TelemetryClient,
                new ProcessService(config.Logger ?? new WrappedLogger(null)), 
                new SystemInfoService(), 
                new FileService(),
                config.Language);
        }
    }
}
