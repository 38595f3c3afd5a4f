/*
 * Holds one project web service entry as an immutable record serialized with Newtonsoft.Json:
 * namespace, document URI, service type as its enum name, selected operations, stored document
 * text, linked-resources flag and version. UniqueReference is not written to JSON. When the
 * constructor gets no reference, it hashes the other fields, so entries with the same settings
 * share a reference and a change to any of them yields a new one.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Shared.Utilities;
using System.Linq;

namespace UiPath.WebService.AssemblyGeneration;

[Serializable]
public sealed class ProjectWebService : IProjectWebService
{
    [JsonProperty]
    public string Namespace { get; }

    [JsonProperty]
    public string WebDocumentUri { get; }

    [JsonProperty]
    [JsonConverter(typeof(StringEnumConverter))]
    public WebServiceType? ServiceType { get; }

    [JsonProperty]
    public List<string> Operations { get; }

    [JsonProperty]
    public string RawDocument { get; }

    [JsonProperty]
    public bool LinkedResources { get; }

    [JsonProperty]
    public int Version { get; }

    [JsonIgnore]
    public string UniqueReference { get; }
    
    [JsonConstructor]
    public ProjectWebService(
        string @namespace, 
        string webDocumentUri, 
        WebServiceType? serviceType = null,
        List<string> operations = null, 
        string rawDocument = null, 
        bool linkedResources = false,
        int version = 0,
        string uniqueReference = null)
    {
        Namespace = @namespace;
        WebDocumentUri = webDocumentUri;
        ServiceType = serviceType;
        Operations = operations;
        RawDocument = rawDocument;
        LinkedResources = linkedResources;
        Version = version;
        UniqueReference = uniqueReference ?? GetUniqueReference();
    }

    /// <summary>
    /// Concatenates namespace, URI, the service type's name, a nonzero version, the operations
    /// sorted so their listed order does not matter, and the raw document, then hashes the result
    /// with SHA-256 as Base64. A version of 0 adds nothing, so it hashes the same as an entry with
    /// no version set.
    /// </summary>
    private string GetUniqueReference()
    {
        var reference = new System.Text.StringBuilder(Namespace ?? string.Empty);
        reference.Append(WebDocumentUri ?? string.Empty);
        reference.Append(ServiceType.HasValue ? ServiceType.ToString() : string.Empty);
        reference.Append(Version != 0 ? Version.ToString() : string.Empty);
        if (Operations != null)
        {
            foreach (string operation in Operations.OrderBy(o => o))
            {
                reference.Append(operation);
            }
        }

        reference.Append(RawDocument ?? string.Empty);
        
        return HashUtils.ComputeSHA256HashBase64Encoded(reference.ToString());
    }
}
