/*
 * SOAP implementation of IWebDocument in which every property and GenerateClientInfo throw
 * NotImplementedException with one shared message. ServiceRegistry still maps
 * IWebDocument<IClientInfo<SoapActivityModel>> to it, while SoapDocumentLoader returns a
 * SoapNotSupported error without ever creating one.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.SOAP
{ 
    public sealed class SoapDocument : IWebDocument<IClientInfo<SoapActivityModel>>
    {
        private readonly string _notImplementedErrorMessage = "This feature is not implemented in .NET Core yet";

        /// <summary>
        /// Delegate shape for building a document from metadata sections and the raw document text.
        /// </summary>
        public delegate IWebDocument<IClientInfo<SoapActivityModel>> Factory(IReadOnlyCollection<MetadataSection> metadata, string documentText);

        public IReadOnlyCollection<ClientOperation> Operations =>
            throw new System.NotImplementedException(_notImplementedErrorMessage);

        public string ServiceName =>
            throw new System.NotImplementedException(_notImplementedErrorMessage);

        public IReadOnlyCollection<string> ReservedServiceNames =>
            throw new System.NotImplementedException(_notImplementedErrorMessage);

        public string RawDocument => throw new System.NotImplementedException(_notImplementedErrorMessage);

        public WebServiceType ServiceType => throw new System.NotImplementedException(_notImplementedErrorMessage);

        /// <summary>
        /// Throws before reading clientArguments, so no SOAP client info is produced.
        /// </summary>
        public IClientInfo<SoapActivityModel> GenerateClientInfo(ClientArguments clientArguments)
        {
            throw new System.NotImplementedException(_notImplementedErrorMessage);
        }
    }
}
