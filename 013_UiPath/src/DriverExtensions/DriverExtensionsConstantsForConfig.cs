/*
 * Exposes the directory, installer name and deployment flag of a DriverExtensionsServiceConfig as
 * IDriverExtensionsConstants. Each property reads the held config when accessed, so later changes
 * to that config object show through.
 */
namespace UiPath.DriverExtensions
{
    internal class DriverExtensionsConstantsForConfig : IDriverExtensionsConstants
    {
        public string UiPathCommonDirectory { get { return _config.UiPathCommonDirectory; } }
        public string ExtensionControlPortableDirectory { get { return _config.ExtensionControlPortableDirectory; } }
        public string InstallerName { get { return _config.InstallerName; } }
        public bool EnableUiPathCommonDeployment { get { return _config.EnableUiPathCommonDeployment; } }

        private DriverExtensionsServiceConfig _config;

        public DriverExtensionsConstantsForConfig(DriverExtensionsServiceConfig config)
        {
            _config = config;
        }
    }
}
