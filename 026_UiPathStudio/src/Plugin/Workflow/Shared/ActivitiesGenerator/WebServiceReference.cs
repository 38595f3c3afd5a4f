/*
 * Holds the details of one web service reference: namespace, document URI, operation names, raw
 * document, service type and version. Clone produces a copy whose operation list can be changed
 * without affecting the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator
{
    [Serializable]
    public class WebServiceReference : IWebServiceReference, ICloneable
    {
        public string Namespace { get; set; }
        public string WebDocumentUri { get; set; }
        public string UniqueReference { get; set; }
        public List<string> Operations { get; set; }
        public string ServiceType { get; set; }
        public string RawDocument { get; set; }
        public bool LinkedResources { get; set; }
        public int Version { get; set; }

        /// <summary>
        /// Operations is rebuilt as a new list holding the same strings, so adding or removing
        /// operations on the clone leaves this instance untouched. A null list stays null. Every
        /// other member is copied directly.
        /// </summary>
        public object Clone()
        {
            var clone = new WebServiceReference
            {
                Namespace = Namespace,
                WebDocumentUri = WebDocumentUri,
                UniqueReference = UniqueReference,
                Operations = Operations?.Select(o => o).ToList()
            };

            clone.RawDocument = RawDocument;
            clone.LinkedResources = LinkedResources;
            clone.Version = Version;
            clone.ServiceType = ServiceType;

            return clone;
        }
    }
}
