/*
 * Maps a web service description between the project model and the activities-generator contract,
 * in both directions. Each direction copies the namespace, unique reference, document URI,
 * operations, raw document, linked resources and version field by field. Both methods return null
 * for null input. The service type travels as its enum name text, so the second method can parse
 * what the first one writes.
 */
using System.Linq;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration;

namespace UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
public static class WebServiceReferenceExtensions
{
    /// <summary>
    /// Converts the project web service to an <see cref="IWebServiceReference"/>
    /// </summary>
    /// <param name="projectWebService">The project web service</param>
    /// <returns>The corresponding <see cref="IWebServiceReference"/></returns>
    public static IWebServiceReference ToIWebServiceReference(this IProjectWebService projectWebService)
    {
        if (projectWebService == null)
        {
            return null;
        }

        // A null operation list becomes an empty list, so readers of the reference need no null
        // check. The service type is stored as its enum member name.
        return new WebServiceReference
        {
            Namespace = projectWebService.Namespace,
            UniqueReference = projectWebService.UniqueReference,
            WebDocumentUri = projectWebService.WebDocumentUri,
            Operations = projectWebService.Operations?.ToList() ?? new System.Collections.Generic.List<string>(0),
            RawDocument = projectWebService.RawDocument,
            LinkedResources = projectWebService.LinkedResources,
            Version = projectWebService.Version,
            ServiceType = projectWebService.ServiceType.ToString(),
        };
    }

    /// <summary>
    /// Converts the <see cref="IWebServiceReference"/> to an <see cref="IProjectWebService"/>
    /// </summary>
    /// <param name="webServiceReference">The <see cref="IWebServiceReference"/></param>
    /// <returns>The corresponding <see cref="IProjectWebService"/></returns>
    public static ProjectWebService ToProjectWebService(this IWebServiceReference webServiceReference)
    {
        if (webServiceReference == null)
        {
            return null;
        }

        var ns = webServiceReference.Namespace;
        var webDocumentUri = webServiceReference.WebDocumentUri;
        // Null or empty text gives a null service type. Any other text must name a WebServiceType
        // member, or be a numeric value, with exact case, because Enum.Parse throws
        // ArgumentException otherwise.
        var serviceType = !string.IsNullOrEmpty(webServiceReference.ServiceType) ? (WebServiceType?)System.Enum.Parse(typeof(WebServiceType), webServiceReference.ServiceType) : null;
        // A missing operation list becomes an empty list here too, mirroring the forward
        // conversion.
        var opers = webServiceReference.Operations?.ToList() ?? new System.Collections.Generic.List<string>(0);
        var rawDocument = webServiceReference.RawDocument;
        var linkedResources = webServiceReference.LinkedResources;
        var v = webServiceReference.Version;
        var uRef = webServiceReference.UniqueReference;

        // Arguments are positional, so their order must follow the constructor's parameter list.
        return new ProjectWebService(ns, webDocumentUri, serviceType, opers, rawDocument, linkedResources, v, uRef);
    }
}
