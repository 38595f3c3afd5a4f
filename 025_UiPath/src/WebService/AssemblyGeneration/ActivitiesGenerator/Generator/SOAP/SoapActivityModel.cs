/*
 * Produces the C# source of one SOAP workflow activity. GenerateCode checks the required names,
 * fills default request and response types, chooses HTTP or HTTPS from the endpoint and fills a
 * class template deriving from BaseSoapActivity. GetResponseCode supplies the body that calls the
 * client method.
 */
using System;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.Swagger;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Generator.SOAP
{
    public sealed class SoapActivityModel : BaseActivityModel
    {
        private const string _baseNameSpace = "UiPath.WebClient.Activities.Generator.SOAP";
        /// <summary>
        /// Backing field for BaseNamespace, which the template emits as a using directive; the
        /// setter can replace the default.
        /// </summary>
        private string _baseNamespace = "UiPath.WebClient.Activities.Generator.SOAP";

        public string Channel { get; set; }

        public override string BaseClass
        {
            get
            {
                return "BaseSoapActivity";
            }
        }

        public override string BaseNamespace { get => _baseNamespace; set => _baseNamespace = value; }

        public override string GenerateCode()
        {
            // All three names go straight into the template, so a blank one throws
            // InvalidOperationException before any text is built.
            if (string.IsNullOrWhiteSpace(Method) ||
                string.IsNullOrWhiteSpace(Client) ||
                string.IsNullOrWhiteSpace(Channel))
            {
                throw new InvalidOperationException("Could not generate custom activities.");
            }

            if(string.IsNullOrWhiteSpace(Request))
            {
                // The default is written back to the property, so Request reads object after this
                // call.
                Request = "object";
            }

            var isGeneric = true;
            // Without a response type the activity yields bool: an empty Response becomes bool,
            // isGeneric turns false, and the emitted body awaits the call and then returns true.
            if (string.IsNullOrWhiteSpace(Response))
            {
                isGeneric = false;
                Response = "bool";
            }

            string connectionType = "ConnectionType.HTTP";

            // Substring test on lowercase https; Endpoint must not be null here, since Contains is
            // called on it.
            if (Endpoint.Contains("https"))
            {
                connectionType = "ConnectionType.HTTPS";
            }

            // Doubled braces become literal braces in the output; Description passes through
            // StringExtensions.VerbatimQuotes, and Endpoint is emitted as a verbatim @"..."
            // argument to the base constructor.
            return($@"namespace {Namespace} {{
                        using System.Threading;
                        using System.Threading.Tasks;
                        using System.ComponentModel;
                        using System.ComponentModel.Design;
                        using {BaseNamespace};
                        using {ServiceNamespace};

                        [Category(""{Category}"")]
                        [DisplayName(""{ActivityName}"")]
                        [HelpKeyword(""{HelpLink}"")]
                        [Description(@""{StringExtensions.VerbatimQuotes(Description)}"")]
                        public class {ActivityName}Activity : {BaseClass}<{Request}, {Response}, {Client}, {Channel}>
                        {{
                            public  {ActivityName}Activity() : base(@""{Endpoint}"", {connectionType}) {{}}
                            
                            internal override {Client} CreateClient(ServerEndpoint endpoint) 
                            {{
                                return new {Client}(endpoint.Binding, endpoint.Address);
                            }}

                            internal override async Task<{Response}> InvokeClientMethodAsync({Client} client, {Request} request) 
                            {{
                                {GetResponseCode(Method, isGeneric)}
                            }}
                        }}
                     }}");
        }

        /// <summary>
        /// Example: method GetUser with isGeneric true gives return await client.GetUser(request);
        /// with false it gives await client.GetUser(request); return true;
        /// </summary>
        private string GetResponseCode(string method, bool isGeneric)
        {
            return isGeneric
                ? ($@"return await client.{method}(request);")
                : ($@"await client.{method}(request); return true;");
        }
    }
}
