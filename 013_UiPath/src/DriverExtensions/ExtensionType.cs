/*
 * Names each extension kind; InstallationStatus matches incoming JSON keys against these names.
 */
namespace UiPath.DriverExtensions
{
    public enum ExtensionType
    {
        Chrome,
        Firefox,
        Edge,
        Java,
        Silverlight,
        CitrixClient,
        RdpClient,
        VMwareClient,
        AmazonWorkspacesClient,
        AnywareClient,
        Safari
    }
}
