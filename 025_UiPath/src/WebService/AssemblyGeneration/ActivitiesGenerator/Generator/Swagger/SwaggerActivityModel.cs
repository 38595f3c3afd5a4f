/*
 * Holds the names taken from one compiled Swagger client method and turns them into the C# source
 * of a workflow activity. GenerateCode requires Method, Request, Response and Client to be set. It
 * emits a request class with one InArgument per method parameter, then an activity deriving from
 * the Swagger base class, whose generic arguments come from ActivityParameters. When Response is
 * "Task" the operation returns no value, which drops the response type from those arguments and
 * selects the two-parameter base type. MethodParameter stores each name in camel case, so the
 * request class and activity properties share the same names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UiPath.WebClient.Activities.Generator.Swagger;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;

public sealed class SwaggerActivityModel : BaseActivityModel
{
    public override string BaseNamespace { get; set; } = "UiPath.WebClient.Activities.Generator.Swagger";

    private const string _baseNamespace = "UiPath.WebClient.Activities.Generator.Swagger";

    internal IEnumerable<MethodParameter> MethodParameters { get; set; }

    /// <summary>
    /// A Response of "Task" marks a client method with no result value; it decides the generic
    /// arity and the invoke return type.
    /// </summary>
    private bool IsTaskResponse => Response == "Task";

    internal string ActivityParameters
    {
        get
        {
            // E.g. Request "PetsGetPetRequest", Response "Pet" and Client "PetsClient" give
            // "PetsGetPetRequest, Pet, PetsClient"; with Response "Task" the middle part is left
            // out.
            string actParams = Request + ", ";
            if (!IsTaskResponse) actParams += Response + ", ";
            actParams += Client;
            return actParams;
        }
    }

    public override string BaseClass => "UiPath.WebClient.Activities.Generator.Swagger.BaseSwaggerActivity";

    /// <summary>
    /// Must agree with ActivityParameters: two type arguments for Task responses, three otherwise.
    /// </summary>
    public override Type GetBaseClassType() =>
        IsTaskResponse ? typeof(BaseSwaggerActivity<,>) : typeof(BaseSwaggerActivity<,,>);

    internal string InvokeMethodReturnType => IsTaskResponse ? "Task" : "Task<" + Response + ">";

    public override string GenerateCode()
    {
        if (string.IsNullOrWhiteSpace(Method) ||
            string.IsNullOrWhiteSpace(Request) ||
            string.IsNullOrWhiteSpace(Response) ||
            string.IsNullOrWhiteSpace(Client))
            throw new InvalidOperationException("Could not generate custom activities.");

        // Braces are doubled because this is an interpolated string. CreateSwaggerClient calls the
        // constructor that takes a base URL when Endpoint is empty; otherwise it builds the client
        // from the HttpClient alone and sets BaseUrl afterwards.
        return $@"
                namespace {Namespace}
                {{
                    using System;
                    using System.Threading;
                    using System.Threading.Tasks;
                    using System.ComponentModel;
                    using System.ComponentModel.Design;
                    using System.Net.Http;
                    using System.Activities;
                    using {BaseNamespace};
                    using {ServiceNamespace};

                    {GenerateCustomRequestCode(MethodParameters, Request)}

                    [Category(""{Category}"")]
                    [DisplayName(""{ActivityName}"")]
                    [HelpKeyword(""{HelpLink}"")]
                    [Description(@""{Description.VerbatimQuotes()}"")]
                    public class {ActivityName}Activity: {BaseClass}<{ActivityParameters}>
                    {{
                        public {ActivityName}Activity() : base(""{Endpoint}"") {{}}

                        {GenerateCustomRequestPropertiesCode(MethodParameters, Request)}

                        internal override {Client} CreateSwaggerClient(string baseUrl, HttpClient httpClient)
                        {{
                            {(string.IsNullOrEmpty(Endpoint) ? "return new " + Client + "(baseUrl, httpClient);" : "return new " + Client + "(httpClient) { BaseUrl = baseUrl };")}
                        }}

                        internal override {InvokeMethodReturnType} InvokeClientMethodAsync({Client} client, {Request} request, AsyncCodeActivityContext context, System.Threading.CancellationToken ct)
                        {{
                             ct.ThrowIfCancellationRequested();
                             return client.{Method}({UnWrapParameters("context")});
                        }}
                    }}
                }}";
    }

    /// <summary>
    /// Builds the client call's argument list: a CancellationToken parameter becomes ct, and every
    /// other parameter reads its InArgument from the request, e.g. "request?.petId?.Get(context) ??
    /// default(...)", falling back to the type's default when the request or argument is null.
    /// </summary>
    internal string UnWrapParameters(string context) =>
       string.Join(", ", MethodParameters.Select(p => p.Type == typeof(CancellationToken) ? "ct" : "request?." + p.Name + $"?.Get({context}) ?? default({p.Type.GenericFriendlyName()})"));

    /// <summary>
    /// Each generated property is hidden from the designer and property grid, marked required, and
    /// forwards get and set to the same-named member of Request under an underscore-prefixed name.
    /// </summary>
    private string GenerateCustomRequestPropertiesCode(IEnumerable<MethodParameter> parameters, string requestClass) =>
        parameters.Select(
            param => $@"
            [Category(""Client"")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            [RequiredArgument]
            public InArgument<{param.Type.GenericFriendlyName()}> _{param.Name} {{ get => Request.{param.Name}; set => Request.{param.Name} = value; }}")
        .AsString() ?? "";

    /// <summary>
    /// ExpandableObjectConverter lets the request show as an expandable object in a property grid;
    /// CacheMetadata registers nothing.
    /// </summary>
    private string GenerateCustomRequestCode(IEnumerable<MethodParameter> parameters, string requestClass) => $@"
                [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
                public class {requestClass} : IRequest
                {{
                    {parameters.Select(param => $"public InArgument<{param.Type.GenericFriendlyName()}> {param.Name} {{ get; set; }}").AsString()}

                    public void CacheMetadata(CodeActivityMetadata metadata)
                    {{
                    }}
                }}";
}

internal sealed class MethodParameter
{
    private string _name;
    /// <summary>
    /// The setter passes the value through ToCamelCase, so Name never holds the raw reflection
    /// name.
    /// </summary>
    public string Name { get => _name; set => _name = value.ToCamelCase(); }
    public Type Type { get; set; }
}
