/*
 * Lists a connector's activities and triggers as arrays, plus a documentation URL.
 */
namespace UiPath.Studio.Contracts.Connectors
{
    public class ConnectorDetails
    {
        public ConnectorActivity[] Activities { get; set; }
        public ConnectorActivity[] Triggers { get; set; }
        public string DocumentationUrl { get; set; }
    }
}
