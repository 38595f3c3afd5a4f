/*
 * Describes a web service dependency by its document URI and service type.
 */
namespace UiPath.Studio.Analyzer.Models;

public interface IWebServiceRerefence : IDependency
{
    string WebDocumentUri { get; }
    string WebServiceType { get; }
}
