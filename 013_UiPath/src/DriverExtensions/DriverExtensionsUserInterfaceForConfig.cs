/*
 * Adapts the config's ShowMessageFunc and EnableCompletionMessages flag to
 * IDriverExtensionsUserInterface. Create returns null when no callback is set; the launcher then
 * skips close prompts and outcome messages.
 */
namespace UiPath.DriverExtensions
{
    internal class DriverExtensionsUserInterfaceForConfig : IDriverExtensionsUserInterface
    {
        private DriverExtensionsServiceConfig _config;

        public bool EnableCompletionMessages { get { return _config.EnableCompletionMessages; } }

        public string ShowMessage(DriverExtensionsMessage message)
        {
            // Returns the caller's reply. The launcher treats only "ok", compared without case, as
            // consent.
            return _config.ShowMessageFunc.Invoke(message);
        }

        public static IDriverExtensionsUserInterface Create(DriverExtensionsServiceConfig config)
        {
            if (config.ShowMessageFunc == null)
            {
                return null;
            }
            return new DriverExtensionsUserInterfaceForConfig(config);
        }

        private DriverExtensionsUserInterfaceForConfig(DriverExtensionsServiceConfig config)
        {
            _config = config;
        }
    }
}
