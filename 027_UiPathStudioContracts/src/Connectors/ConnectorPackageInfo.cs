/*
 * Names a connector package and its version, both as strings.
 */
namespace UiPath.Studio.Contracts.Connectors
{
    public class ConnectorPackageInfo
    {
        public string PackageName { get; set; }

        public string PackageVersion { get; set; }
    }
}
