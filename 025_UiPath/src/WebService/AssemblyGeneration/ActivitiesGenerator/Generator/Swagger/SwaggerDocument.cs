/*
 * Wraps a parsed OpenAPI document for the activities generator. At construction it lists the
 * document's operations and derives a service name. Later, GenerateClientInfo runs NSwag's C#
 * client generator and hands the code to a factory. The generator is configured with the custom
 * identifier, parameter, value and type-resolution rules. The same MethodNameGenerator instance
 * names the operations in the list, names the generated methods, and is passed on with the code,
 * so all three agree on naming and share one cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO.Abstractions;
using System.Linq;
using System.Text;
using NJsonSchema.CodeGeneration.CSharp;
using NSwag;
using NSwag.CodeGeneration.CSharp;
using NSwag.CodeGeneration.OperationNameGenerators;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Shared;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Interfaces;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger.Identifiers;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;

public sealed class SwaggerDocument : IWebDocument<IClientInfo<SwaggerActivityModel>>
{
    private readonly SwaggerClientInfo.Factory _swaggerClientInfoFactory;
    /// <summary>
    /// This single instance is reused for every GenerateClientInfo call and the operation list, so
    /// its name cache carries over between them.
    /// </summary>
    private readonly IOperationNameGenerator _methodNameGenerator = new MethodNameGenerator();

    private const string _defaultNamespace = "SwaggerClient";
    /// <summary>
    /// The exact attribute text emitted on required properties; RemoveRequiredAttributeFromPocos
    /// replaces it textually in the generated code.
    /// </summary>
    private const string _jsonRequiredAttribute = "Required = Newtonsoft.Json.Required.Always";
    private const string _jsonNotRequiredAttribute = "Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore";

    public IReadOnlyCollection<string> ReservedServiceNames { get; } = new List<string>();
    /// <summary>
    /// Metadata must be assigned before Operations, because GetSwaggerMethods resolves client names
    /// through Metadata. ToList runs the lazy query once, here.
    /// </summary>
    public SwaggerDocument(OpenApiDocument doc, SwaggerClientInfo.Factory swaggerClientInfoFactory)
    {
        _swaggerClientInfoFactory = swaggerClientInfoFactory;
        Metadata = doc;
        Operations = GetSwaggerMethods(doc).ToList();
        ServiceName = GetServiceName(doc);
    }

    public IReadOnlyCollection<ClientOperation> Operations { get; }
    public string ServiceName { get; }
    public OpenApiDocument Metadata { get; }

    public IClientInfo<SwaggerActivityModel> GenerateClientInfo(ClientArguments clientArguments)
    {
        var swaggerSettings = new CSharpClientGeneratorSettings();

        swaggerSettings.CSharpGeneratorSettings.Namespace = clientArguments.Namespace;
        swaggerSettings.CSharpGeneratorSettings.ClassStyle = CSharpClassStyle.Poco; // Needed to be POCO and not immutable because we are using the parameters object to manipulate the xaml.

        // Arrays in generated model classes use IReadOnlyCollection, while parameters and
        // responses below get their own collection types.
        swaggerSettings.CSharpGeneratorSettings.ArrayType = "System.Collections.Generic.IReadOnlyCollection";

        swaggerSettings.OperationNameGenerator = _methodNameGenerator;
        
        swaggerSettings.ParameterNameGenerator = new ParameterNameGenerator();
        // NSwag fills {controller} with the client name from MethodNameGenerator, so a tag such as
        // Credential Access yields one client class per tag.
        swaggerSettings.ClassName = "{controller}Client";
        swaggerSettings.ClientClassAccessModifier = "public";
        swaggerSettings.InjectHttpClient = true;

        swaggerSettings.ParameterArrayType = "System.Collections.Generic.IEnumerable";
        swaggerSettings.ParameterDictionaryType = "System.Collections.Generic.IDictionary";
        swaggerSettings.ResponseArrayType = "System.Collections.Generic.ICollection";
        swaggerSettings.ResponseDictionaryType = "System.Collections.Generic.IDictionary";

        swaggerSettings.CodeGeneratorSettings.TypeNameGenerator = new TypeNameGenerator();
        swaggerSettings.CodeGeneratorSettings.EnumNameGenerator = new EnumNameGenerator();
        swaggerSettings.CodeGeneratorSettings.PropertyNameGenerator = new PropertyNameGenerator();
        // The value generator is built on the same CSharpGeneratorSettings that the client
        // generator uses, so both work from one configuration.
        swaggerSettings.CodeGeneratorSettings.ValueGenerator = new ValueGenerator(swaggerSettings.CSharpGeneratorSettings);

        var codeGenerator = new CSharpClientGenerator(Metadata, swaggerSettings, CreateCustomTypeResolver(swaggerSettings.CSharpGeneratorSettings));

        var code = codeGenerator.GenerateFile();
        // Every Required.Always in the generated code becomes Required.Default with null values
        // ignored, so missing properties no longer fail JSON deserialization.
        var codeWithoutRequiredAttribute = RemoveRequiredAttributeFromPocos(code);

        // The factory gets the rewritten code plus the same name generator, so later lookups of
        // method and client names match the generated code.
        return _swaggerClientInfoFactory(
            codeWithoutRequiredAttribute,
            Metadata.BaseUrl,
            clientArguments.Namespace,
            Metadata,
            _methodNameGenerator);
    }

    public string RawDocument => Metadata.ToJson();

    public WebServiceType ServiceType => WebServiceType.Swagger;

    private string GetClientName(OpenApiOperationDescription operationDescription) 
        => _methodNameGenerator.GetClientName(Metadata, operationDescription.Path, operationDescription.Method, operationDescription.Operation);

    /// <summary>
    /// Keeps only letters and digits of the title, e.g. Pet Store API v2 gives PetStoreAPIv2. A
    /// missing title, or one with none of these characters, falls back to SwaggerClient.
    /// </summary>
    private string GetServiceName(OpenApiDocument doc)
    {
        if (doc?.Info?.Title == null)
        {
            return _defaultNamespace;
        }

        var rawServiceName = doc.Info.Title.Where(char.IsLetterOrDigit).Aggregate(new StringBuilder(), (sb, ch) => sb.Append(ch)).ToString();

        return string.IsNullOrWhiteSpace(rawServiceName) ? _defaultNamespace : rawServiceName;
    }

    private IEnumerable<ClientOperation> GetSwaggerMethods(OpenApiDocument doc)
    {
        // Fills in missing operationIds on the document itself before they are read below. The
        // same mutated document is later used for code generation.
        doc.GenerateOperationIds();
        return doc.Operations.Select(op =>
            new ClientOperation(
                op.Path,
                GetClientName(op),
                op.Operation.OperationId,
                op.Operation.Summary,
                op.Method));
    }

    private string RemoveRequiredAttributeFromPocos(string input) => input.Replace(_jsonRequiredAttribute, _jsonNotRequiredAttribute);

    private CSharpTypeResolver CreateCustomTypeResolver(CSharpGeneratorSettings settings)
    {
        // An Exception definition, if present, is passed to the resolver separately. It is left
        // out of the registered definitions, so it is not registered twice.
        var exceptionSchema = Metadata.Definitions.ContainsKey("Exception") ? Metadata.Definitions["Exception"] : null;
        var resolver = new EnumerationTypeResolver(settings, exceptionSchema);
        resolver.RegisterSchemaDefinitions(Metadata.Definitions.Where(p => p.Value != exceptionSchema).ToDictionary(p => p.Key, p => p.Value));
        return resolver;
    }

    private sealed class EnumerationTypeResolver : CSharpTypeResolver
    {
        public EnumerationTypeResolver(CSharpGeneratorSettings settings)
            : base(settings)
        {
        }

        public EnumerationTypeResolver(CSharpGeneratorSettings settings, NJsonSchema.JsonSchema exceptionSchema)
            : base(settings, exceptionSchema)
        {
        }
        
        /// <summary>
        /// Adjusts each schema before the base class maps it to a C# type. The change is made in
        /// place on the shared schema object.
        /// </summary>
        public override string Resolve(NJsonSchema.JsonSchema schema, bool isNullable, string? typeNameHint)
        {
            TemperSchema(schema);
            return base.Resolve(schema, isNullable, typeNameHint);
        }

        private static void TemperSchema(NJsonSchema.JsonSchema schema)
        {
            if (!schema.IsEnumeration || schema.Type != NJsonSchema.JsonObjectType.Integer)
            {
                return;
            }

            // An integer enumeration with any non-numeric item loses all its enum values, so it is
            // no longer treated as an enumeration.
            if (schema.Enumeration.Any(item => !item.GetType().IsNumeric()))
            {
                schema.Enumeration.Clear();
            }
        }
    }

    /// <summary>
    /// Lets the container build a SwaggerDocument from just the parsed document; the other
    /// constructor dependency is supplied by the container.
    /// </summary>
    public delegate IWebDocument<IClientInfo<SwaggerActivityModel>> Factory(OpenApiDocument doc);
}
