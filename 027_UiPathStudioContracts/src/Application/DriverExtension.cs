/*
 * Enumerates the browser, Java, Silverlight and remote-client targets for driver extensions.
 */
namespace UiPath.Studio.Contracts.Application
{
    public enum DriverExtension
    {
        Chrome,
        Firefox,
        Edge,
        Java,
        Silverlight,
        CitrixClient,
        RdpClient,
        VMwareClient
    }
}
