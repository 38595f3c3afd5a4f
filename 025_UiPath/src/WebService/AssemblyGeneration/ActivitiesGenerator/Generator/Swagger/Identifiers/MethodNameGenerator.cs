/*
 * Chooses the client class and method names for NSwag-generated operations. The client name comes
 * from an operation's first tag rather than its operationId. Within one client, the method name
 * falls back through three candidates until it no longer clashes with another operation. The first
 * candidate is the base generator's name. The second appends the parameter names. The last is the
 * raw operationId. Every candidate is cached per (path, method, operation) in a cache that lives
 * as long as the instance. This keeps the pairwise comparison against every other operation from
 * recomputing names repeatedly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NJsonSchema;
using NJsonSchema.CodeGeneration;
using NSwag;
using NSwag.CodeGeneration.OperationNameGenerators;
using UiPath.Studio.Shared;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers;

public sealed class MethodNameGenerator : MultipleClientsFromOperationIdOperationNameGenerator
{
    /// <summary>
    /// Each key maps to one lazily filled CacheItem. Entries are never removed, so repeated calls
    /// for the same operation return the first computed names.
    /// </summary>
    private readonly Dictionary<(string, string, OpenApiOperation), CacheItem> _cache = new Dictionary<(string path, string httpMethod, OpenApiOperation operation), CacheItem>();

    /// <summary>
    /// Clashes only count between operations that share a client name, because that is where two
    /// methods would end up in the same generated class.
    /// </summary>
    public override string GetOperationName(OpenApiDocument document, string path, string httpMethod, OpenApiOperation operation)
    {
        var clientName = GetClientName(document, path, httpMethod, operation);
        var operationName = GetDefaultOperationName(document, path, httpMethod, operation);

        if (!document.Operations
                .Where(o => o.Operation != operation)
                .Any(o => GetClientName(document, o.Path, o.Method, o.Operation) == clientName && operationName == GetDefaultOperationName(document, o.Path, o.Method, o.Operation)))
        {
            return operationName;
        }

        // Reached only when another operation in the same client has the same default name, for
        // example two operations both named Get.
        var operationNameWithParameters = GetOperationNameFromParameters(document, path, httpMethod, operation);

        if (!document.Operations
                .Where(o => o.Operation != operation)
                .Any(o => GetClientName(document, o.Path, o.Method, o.Operation) == clientName && operationNameWithParameters ==
                    GetOperationNameFromParameters(document, o.Path, o.Method, o.Operation)))
        {
            return operationNameWithParameters;
        }

        // The operationId is used as-is when both earlier candidates clash. Nothing here checks
        // whether this name is unique.
        return GetOperationNameFromOperationId(path, httpMethod, operation);
    }

    private string GetDefaultOperationName(OpenApiDocument document, string path, string httpMethod, OpenApiOperation operation)
    {
        var cacheItem = GetFromCache((path, httpMethod, operation));

        if (cacheItem.DefaultOperationNameIsSet)
        {
            return cacheItem.DefaultOperationName;
        }

        // The base MultipleClientsFromOperationIdOperationNameGenerator name is made a valid
        // identifier here. That identifier is also the starting point for the parameter-based
        // name.
        var operationName = base.GetOperationName(document, path, httpMethod, operation).ToValidIdentifier();
        cacheItem.DefaultOperationName = operationName;
        return operationName;
    }

    private string GetOperationNameFromParameters(OpenApiDocument document, string path, string httpMethod, OpenApiOperation operation)
    {
        var cacheItem = GetFromCache((path, httpMethod, operation));

        if (cacheItem.OperationNameFromParametersIsSet)
        {
            return cacheItem.OperationNameFromParameters;
        }

        // For a default name Get and parameters id and name, the buffer holds GetByIdAndByNameAnd
        // before TrimEnd("And"). The HTTP method, after ToCamelCase, is then placed in front.
        // Parameters with an empty name add nothing.
        var buffer = new StringBuilder(ConversionUtilities.ConvertToUpperCamelCase(GetDefaultOperationName(document, path, httpMethod, operation), false));
        foreach (var parameter in operation.Parameters)
        {
            if (!string.IsNullOrEmpty(parameter.Name))
            {
                var validParameterName = ConversionUtilities.ConvertToUpperCamelCase(parameter.Name, false).ToValidIdentifier();
                buffer.Append("By" + validParameterName + "And");
            }
        }

        var operationName = buffer.ToString();
        operationName = operationName.TrimEnd("And");
        operationName = operationName.ToValidIdentifier();
        operationName = httpMethod.ToCamelCase() + operationName;

        cacheItem.OperationNameFromParameters = operationName;

        return operationName;
    }

    private string GetOperationNameFromOperationId(string path, string httpMethod, OpenApiOperation operation)
    {
        var cacheItem = GetFromCache((path, httpMethod, operation));

        if (cacheItem.OperationNameFromOperationIdIsSet)
        {
            return cacheItem.OperationNameFromOperationId;
        }

        var operationName = operation.OperationId;
        operationName = operationName.ToValidIdentifier();

        cacheItem.OperationNameFromOperationId = operationName;

        return operationName;
    }

    /// <summary>
    /// Overrides the base class, so the client split follows tags. SwaggerDocument also calls this
    /// to label each ClientOperation, so the listed operations and the generated classes share one
    /// naming.
    /// </summary>
    public override string GetClientName(OpenApiDocument document, string path, string httpMethod, OpenApiOperation operation)
    {
        var cacheItem = GetFromCache((path, httpMethod, operation));

        if (cacheItem.ClientNameIsSet)
        {
            return cacheItem.ClientName;
        }

        var clientName = ConversionUtilities.ConvertToUpperCamelCase(operation.Tags.FirstOrDefault(), false);
        clientName = clientName.ToValidClassName(); // Some tags have invalid characters, e.g. 'Credential Access'.

        cacheItem.ClientName = clientName;

        return clientName;
    }

    /// <summary>
    /// Looks the key up or inserts a fresh empty CacheItem. Callers then fill it in, which mutates
    /// the shared entry.
    /// </summary>
    private CacheItem GetFromCache((string path, string httpMethod, OpenApiOperation operation) cacheKey)
    {
        if (_cache.ContainsKey(cacheKey))
        {
            return _cache[cacheKey];
        }

        var cacheItem = new CacheItem();
        _cache.Add(cacheKey, cacheItem);
        return cacheItem;
    }

    /// <summary>
    /// Each name has its own IsSet flag, so a computed null, which ClientName allows, still counts
    /// as cached and is not recomputed.
    /// </summary>
    internal sealed class CacheItem
    {
        private string? _clientName;
        private string? _defaultOperationName;
        private string? _operationNameFromParameters;
        private string? _operationNameFromOperationId;

        public string? ClientName
        {
            get => _clientName;

            set
            {
                _clientName = value;
                ClientNameIsSet = true;
            }
        }

        public bool ClientNameIsSet { get; private set; }

        public string DefaultOperationName
        {
            get => _defaultOperationName!;

            set
            {
                _defaultOperationName = value;
                DefaultOperationNameIsSet = true;
            }
        }

        public bool DefaultOperationNameIsSet { get; private set; }

        public string OperationNameFromParameters
        {
            get => _operationNameFromParameters!;

            set
            {
                _operationNameFromParameters = value;
                OperationNameFromParametersIsSet = true;
            }
        }

        public bool OperationNameFromParametersIsSet { get; private set; }

        public string OperationNameFromOperationId
        {
            get => _operationNameFromOperationId!;

            set
            {
                _operationNameFromOperationId = value;
                OperationNameFromOperationIdIsSet = true;
            }
        }

        public bool OperationNameFromOperationIdIsSet { get; private set; }
    }
}
