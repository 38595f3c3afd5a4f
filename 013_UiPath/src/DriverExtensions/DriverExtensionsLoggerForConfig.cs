/*
 * Adapts the config's LogFunc callback to IDriverExtensionsLogger. Create returns null when no
 * callback is set, so callers must cope with a null logger.
 */
namespace UiPath.DriverExtensions
{
    public class DriverExtensionsLoggerForConfig : IDriverExtensionsLogger
    {
        private DriverExtensionsServiceConfig _config;

        public void Log(string message)
        {
            // The callback is read from the config on every call, so replacing LogFunc later
            // redirects logging.
            _config.LogFunc.Invoke(message);
        }

        public static IDriverExtensionsLogger Create(DriverExtensionsServiceConfig config)
        {
            if (config.LogFunc == null)
            {
                return null;
            }
            return new DriverExtensionsLoggerForConfig(config);
        }

        private DriverExtensionsLoggerForConfig(DriverExtensionsServiceConfig config)
        {
            _config = config;
        }
    }
}
