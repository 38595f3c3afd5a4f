/*
 * Pairs the binding and address that BaseSoapActivity builds and hands to CreateClient.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace UiPath.WebClient.Activities.Generator.SOAP
{
    internal class ServerEndpoint
    {
        public Binding Binding { get; set; }

        public EndpointAddress Address { get; set; }
    }
}
