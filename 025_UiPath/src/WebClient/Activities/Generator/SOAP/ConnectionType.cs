/*
 * Two named values for choosing between plain and secure HTTP connections.
 */
namespace UiPath.WebClient.Activities.Generator.SOAP
{
    public enum ConnectionType
    {
        HTTP,
        HTTPS
    }
}
