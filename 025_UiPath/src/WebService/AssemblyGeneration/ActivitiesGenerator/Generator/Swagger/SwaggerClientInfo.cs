/*
 * Compiles the generated Swagger client source, loads it, and reflects over its client classes to
 * yield one SwaggerActivityModel per client method the user selected. Selected operations are
 * joined with the OpenAPI document by operation id and keyed by a lowercase name built from the
 * client group and the operation name generator. The key built for each reflected method must
 * match that form. Results are produced lazily, so compilation runs each time the sequence is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using NSwag;
using NSwag.CodeGeneration.OperationNameGenerators;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Shared;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.Web.ActivitiesGenerator.Service.Interfaces;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;

public sealed class SwaggerClientInfo : IClientInfo<SwaggerActivityModel>
{
    public string BaseActivityResource => "BaseSwaggerActivity.cs";
    private readonly ICompilerBuilder _compilerBuilder;
    private readonly OpenApiDocument _metadata;
    private readonly IOperationNameGenerator _methodNameGenerator;

    public SwaggerClientInfo(
        string code,
        string baseUrl,
        string serviceNamespace,
        OpenApiDocument metadata,
        ICompilerBuilder compilerBuilder,
        IOperationNameGenerator methodNameGenerator,
        IAssembliesReferenceProviderService assembliesReferenceProviderService)
    {
        _metadata = metadata;
        ClientCode = code;
        BaseUrl = baseUrl;
        ServiceNamespace = serviceNamespace;
        _compilerBuilder = compilerBuilder;
        _methodNameGenerator = methodNameGenerator;
        AssembliesReferenceProvider = assembliesReferenceProviderService;
    }
    /// <summary>
    /// Evaluated on every read, so the provider's current list is used each time.
    /// </summary>
    public string[] ActivitiesReferencedAssemblies => AssembliesReferenceProvider.GetActivitiesReferencedAssemblies(WebServiceType.Swagger);
    public string ClientCode { get; }
    public string[] ClientReferencedAssemblies => AssembliesReferenceProvider.GetClientReferencedAssemblies(WebServiceType.Swagger);
    public string ServiceNamespace { get; }

    public string BaseUrl { get; }
    public IAssembliesReferenceProviderService AssembliesReferenceProvider { get; set; }

    public IEnumerable<SwaggerActivityModel> GetClientActivities(IEnumerable<ClientOperation> selectedOperations)
    {
        Dictionary<string, ClientOperation> selectedClientMethods = GetClientMethods(_metadata, selectedOperations);
        // The shared builder adds the client's reference names to whatever it already holds; the
        // client compiles without manifest resources.
        GenerationResult generationResult = _compilerBuilder
            .WithAssemblyReferenceNames(ClientReferencedAssemblies)
            .Compile(ClientCode, null);

        // A failed compile ends the sequence with no models and no exception.
        if (generationResult.Status != GenerationStatus.Ok) yield break;

        Assembly assembly = generationResult.LoadAssembly();

        foreach (Type clientType in GetClientTypes(assembly))
        {
            foreach (MethodInfo method in clientType.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                // The lookup key mirrors GetOperationName: client name, underscore and method
                // name, all lower case, with the client part dropped when ClientNameExists rejects
                // it; "client" and "async" are passed to TrimEnd on each part.
                string methodName = !ClientNameExists(clientType.Name.ToLower().TrimEnd("client"))
                ? method.Name.ToLower().TrimEnd("async")
                : clientType.Name.ToLower().TrimEnd("client") + "_" + method.Name.ToLower().TrimEnd("async");

                // Methods that were not selected, or lack the Async-with-CancellationToken shape,
                // are skipped.
                if (!selectedClientMethods.ContainsKey(methodName) || !IsClientMethod(method)) continue;

                // Joins the camel-cased type and method names with "Request"; GenerateCode emits a
                // class with exactly this name.
                string request = clientType.Name.ToCamelCase() + method.Name.ToCamelCase().TrimEnd("async") + "Request";
                string response = GetResponseType(method);

                if (!string.IsNullOrWhiteSpace(request) && !string.IsNullOrWhiteSpace(response))
                {
                    // Endpoint is the service base URL, which the generated activity passes to its
                    // base constructor.
                    yield return new SwaggerActivityModel
                    {
                        Request = request,
                        Response = response,
                        Client = clientType.Name,
                        Endpoint = BaseUrl,
                        Method = method.Name,
                        Category = ServiceNamespace + "." + selectedClientMethods[methodName].Client.ToCamelCase(),
                        Description = selectedClientMethods[methodName].Description ?? string.Empty,
                        MethodParameters = GetMethodParameters(method),
                        ServiceNamespace = ServiceNamespace,
                        OperationId = selectedClientMethods[methodName].Id
                    };
                }
            }
        }
    }

    /// <summary>
    /// Operations are matched to document operations by id, ignoring case; selected operations with
    /// no document match are dropped, and ToDictionary throws ArgumentException if two matches
    /// produce the same name key.
    /// </summary>
    private Dictionary<string, ClientOperation> GetClientMethods(OpenApiDocument document, IEnumerable<ClientOperation> operations) =>
        operations.Join(
            document.Operations,
            o => o.Id,
            od => od.Operation.OperationId,
            (o, od) => new { ClientOperation = o, DocumentOperation = od },
            StringComparer.CurrentCultureIgnoreCase)
      .ToDictionary(
            o => GetOperationName(document, o.ClientOperation, o.DocumentOperation),
            o => o.ClientOperation);

    private string GetOperationName(OpenApiDocument document, ClientOperation clientOperation, OpenApiOperationDescription documentOperation)
    {
        string className = string.Empty;
        // The client group is made class-name-safe using '_' and lowered before checking whether
        // it forms a usable prefix.
        string clientName = clientOperation.Client.ToValidClassName('_').ToLower();
        if (ClientNameExists(clientName)) className = clientName + "_";
        className += _methodNameGenerator.GetOperationName(document, documentOperation.Path, documentOperation.Method, documentOperation.Operation);
        return className.ToLower();
    }

    /// <summary>
    /// A name that is empty or a lone underscore counts as no client, so no prefix is added.
    /// </summary>
    private static bool ClientNameExists(string clientName) =>
        !string.IsNullOrEmpty(clientName) && clientName != "_";

    private IEnumerable<Type> GetClientTypes(Assembly assembly)
    {
        foreach (Type type in assembly.GetExportedTypes())
        {
            if (!type.Name.Contains("Client")) continue;

            // Only types with a public instance BaseUrl property count as clients; the negated All
            // amounts to Any.
            if (!type.GetProperties(BindingFlags.Public | BindingFlags.Instance).All(p => p.Name != "BaseUrl"))
                yield return type;
        }
    }

    /// <summary>
    /// CancellationToken parameters are left out, so no InArgument is generated for them.
    /// </summary>
    private IEnumerable<MethodParameter> GetMethodParameters(MethodInfo method) =>
        method.GetParameters().Where(p => p.ParameterType != typeof(CancellationToken)).Select(p => new MethodParameter { Name = p.Name, Type = p.ParameterType });

    /// <summary>
    /// E.g. Task&lt;Pet&gt; gives Pet's full name, a generic inner type such as a collection is
    /// named through GenericFriendlyName, and a plain Task gives "Task", which the model reads as
    /// no result.
    /// </summary>
    private string GetResponseType(MethodInfo method)
    {
        string response = "";
        if (method.ReturnType.IsGenericType)
        {
            Type inner = method.ReturnType.GetGenericArguments().First();
            if (inner.IsGenericType)
            {
                response += inner.GenericFriendlyName();
            }
            else
            {
                response = inner.FullName;
            }
        }
        else
        {
            response = "Task";
        }

        return response;
    }

    private bool IsClientMethod(MethodInfo method)
    {
        if (method.Name.EndsWith("Async") && method.GetParameters().Any(p => p.ParameterType == typeof(CancellationToken)))
        {
            // && binds tighter than ||, so a plain Task return passes on its own, while a generic
            // return must derive directly from Task, as Task<T> does.
            return method.ReturnType.IsGenericType && method.ReturnType.BaseType == typeof(System.Threading.Tasks.Task) || method.ReturnType == typeof(System.Threading.Tasks.Task);
        }

        return false;
    }

    /// <summary>
    /// The delegate omits the compiler builder and the reference provider, so whatever creates the
    /// factory supplies those.
    /// </summary>
    public delegate IClientInfo<SwaggerActivityModel> Factory(
        string code,
        string baseUrl,
        string serviceNamespace,
        OpenApiDocument metadata,
        IOperationNameGenerator methodNameGenerator);
}
