/*
 * Describes a project's web service reference, serialized to JSON with Newtonsoft, with the
 * service type written as an enum name. The constructor, also used for deserialization, stores the
 * values and derives UniqueReference, a Base64 SHA-256 digest of all fields. UniqueReference is
 * not serialized, so it is recomputed on every load.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UiPath.Studio.Contracts
{
    public class ProjectWebService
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

        [JsonIgnore]
        public string UniqueReference { get; }

        [JsonConstructor]
        public ProjectWebService(
            string @namespace,
            string webDocumentUri,
            WebServiceType? serviceType = null,
            List<string> operations = null,
            string rawDocument = null
            )
        {

            this.Namespace = @namespace;
            this.WebDocumentUri = webDocumentUri;
            this.ServiceType = serviceType;
            this.Operations = operations;
            this.RawDocument = rawDocument;
            this.UniqueReference = this.GetUniqueReference();
        }

        private string GetUniqueReference()
        {
            // Null parts count as empty strings, and parts are joined with no separator before
            // hashing.
            var input = new StringBuilder(this.Namespace ?? string.Empty);
            input.Append(this.WebDocumentUri ?? string.Empty);
            input.Append(this.ServiceType.HasValue ? this.ServiceType.ToString() : string.Empty);
            if (this.Operations != null)
            {
                // Operations are sorted first, so the same set in any order gives the same
                // reference; e.g. ["b","a"] and ["a","b"] hash alike.
                var orderedOperations = this.Operations.OrderBy(o => o);
                foreach (var operation in orderedOperations)
                {
                    input.Append(operation);
                }
            }
            input.Append(this.RawDocument ?? string.Empty);
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hashed = sha256.ComputeHash(Encoding.UTF8.GetBytes(input.ToString()));
                return System.Convert.ToBase64String(hashed);
            }
        }
    }
}
