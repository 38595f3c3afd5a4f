/*
 * Serializable, mutable record of a web service reference: namespace, document URI, unique
 * reference, operations, service type text, raw document, link flag and version. Clone builds a
 * new list for Operations, so changing the clone's operations leaves the original's alone, and a
 * null list stays null; the other members are copied as values or references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;

namespace UiPath.WebService.AssemblyGeneration.Web
{
    [Serializable]
    public sealed class WebServiceReference : IWebServiceReference
    {
        public string Namespace { get; set; }
        public string WebDocumentUri { get; set; }
        public string UniqueReference { get; set; }
        public List<string> Operations { get; set; }
        /// <summary>
        /// Holds a WebServiceType name as text, which ToProjectWebService parses back with
        /// Enum.Parse.
        /// </summary>
        public string ServiceType { get; set; }
        public string RawDocument { get; set; }
        public bool LinkedResources { get; set; }
        public int Version { get; set; }

        public object Clone()
        {
            var serviceReference = new WebServiceReference
            {
                Namespace = Namespace,
                WebDocumentUri = WebDocumentUri,
                UniqueReference = UniqueReference,
                Operations = Operations == null ? null : (from item in Operations select item).ToList(),
                RawDocument = RawDocument,
                LinkedResources = LinkedResources,
                Version = Version,
                ServiceType = ServiceType
            };
            return serviceReference;
        }
    }
}
