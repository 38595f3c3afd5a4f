/*
 * Converts between the project model's IProjectWebService and the IWebServiceReference used for
 * generation, and lists the generated assembly paths of a project's web services. Both conversions
 * return null for null input and copy member by member, turning the service type into its enum
 * name one way and parsing it back the other.
 */
using System;
using System.IO.Abstractions;
using System.Collections.Generic;
using System.Linq;
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;

namespace UiPath.WebService.AssemblyGeneration.Web
{
    public static class WebServiceReferenceExtensions
    {
        public static IWebServiceReference ToIWebServiceReference(this IProjectWebService projectWebService)
        {
            if (projectWebService == null) return null;

            var serviceReference = new WebServiceReference
            {
                Namespace = projectWebService.Namespace,
                UniqueReference = projectWebService.UniqueReference,
                WebDocumentUri = projectWebService.WebDocumentUri,
                Operations = projectWebService.Operations?.ToList() ?? new List<string>(),
                RawDocument = projectWebService.RawDocument,
                LinkedResources = projectWebService.LinkedResources,
                Version = projectWebService.Version,
                ServiceType = projectWebService.ServiceType.ToString()
            };
            return serviceReference;
        }

        public static ProjectWebService ToProjectWebService(this IWebServiceReference webServiceReference)
        {
            if (webServiceReference == null) return null;

            var _namespace = webServiceReference.Namespace;
            var webDocumentUri = webServiceReference.WebDocumentUri;
            // Null or empty text gives a null type; otherwise Enum.Parse(Type, string) matches
            // case-sensitively, so Swagger parses while swagger or an unknown name throws
            // ArgumentException.
            WebServiceType? serviceType = string.IsNullOrEmpty(webServiceReference.ServiceType)
                ? (WebServiceType?)null
                : (WebServiceType)Enum.Parse(typeof(WebServiceType), webServiceReference.ServiceType);
            var operations = webServiceReference.Operations?.ToList() ?? new List<string>(0);
            var rawDocument = webServiceReference.RawDocument;
            var linkedResources = webServiceReference.LinkedResources;
            var version = webServiceReference.Version;
            var uniqueReference = webServiceReference.UniqueReference;
            // Arguments are positional and several are strings, so their order must follow the
            // ProjectWebService constructor; a swap would still compile.
            return new ProjectWebService(_namespace, webDocumentUri, serviceType, operations, rawDocument,
                linkedResources, version, uniqueReference);
        }

        public static IEnumerable<string> GetWebServiceAssembliesPaths(this IWorkflowProject project, IWebServiceFileManager webServiceFileManager)
        {
            // Select runs lazily: services are loaded only when the result is enumerated, and
            // again on each enumeration; a null WebServices list yields an empty array.
            return project.WebServices?.Select(webServiceData =>
            {
                var projectWebService = webServiceFileManager.LoadProjectService(webServiceData, project.ProjectDirectory);
                return webServiceFileManager.GetGeneratedAssemblyPath(projectWebService, project.LocalDataDirectory);
            }) ?? Array.Empty<string>();
        }
    }
}
